/*
 * Hosts a toolbar in a tool strip and applies its width changes later. Reads and writes a binary
 * document format, and keeps a tree of layers that own vector shapes. BinarySerializer works in
 * one direction only: primitives go out through BinaryWriter and are rebuilt from raw bytes with
 * BitConverter on read. ReadElement and WriteElement keep a per-instance class-name table, so each
 * class name is stored once and later elements refer to it by index. SerializableElement writes a
 * shared header that subclasses such as EllipseArcElement extend by calling base.Serialize first,
 * so write and read must keep the same field order. FilterableTreeNode sorts shapes into three
 * lists by kind, sets itself as their parent, and walks its child nodes recursively to propagate
 * state, detach, reattach and flush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

//# インプレイスコントロールホスト ----------------------------------------
internal sealed class ResizableControlHost : ToolStripControlHost {
    ToolbarDock dock;     // ホストするツールバー
    EditorHost editor;    // インプレイスの呼び元
    Timer resizeTimer;    // 削除時にバーの長さを調整するタイマー
    /// <summary>
    /// Width waiting for the next timer tick; 0 means nothing is pending.
    /// </summary>
    int  pendingWidth;
    
    public ResizableControlHost(EditorHost editor, ToolbarDock dock) : base(dock) {
        this.dock = dock;
        this.editor = editor;
        this.dock.Location  = new Point(0,0);
        this.dock.Anchor    = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;    //コントロールのサイズに合わせてリサイズ
        this.Size     = this.dock.Size;
        this.AutoSize = false;
        this.BackColor= SystemColors.Control;
        this.dock.SetOwner(this);
        
        // 削除時にバーの長さを調整するタイマー
        resizeTimer     = new Timer();
        // The handler is attached once here; the interval is set only when a resize is scheduled.
        resizeTimer.Tick += OnResizeTimerTick;
    }
    
    /// <summary>
    /// Defers the width change to the timer's next tick instead of applying it at once. A second
    /// call before the tick only overwrites pendingWidth, so the last width wins, and a width of
    /// zero or less is ignored by the tick.
    /// </summary>
    public void ScheduleResize(int width) {
        if(resizeTimer!=null) {
            pendingWidth=width;
            resizeTimer.Interval=1;
            (resizeTimer).Start();
        }
    }
    
    // The strip lays the host out at its set size, not at the toolbar's measured size.
    public override Size GetPreferredSize(Size constrainingSize) {
        return this.Size;
    }
    
    // Keeps the owner strip at least as tall as the host; under Mono a horizontal strip does not
    // grow to a hosted control by itself.
    protected override void OnOwnerChanged(EventArgs e) {
        base.OnOwnerChanged(e);
        if(this.Owner!=null) {
            // Example: a host 25 high with a vertical margin of 2, in a strip with vertical
            // padding of 4, gives the strip a minimum height of 31.
            this.Owner.MinimumSize = new Size(0, this.Height + this.Margin.Vertical + this.Owner.Padding.Vertical);
        }
    }
    
    // タイマーイベント
    private void OnResizeTimerTick(object sender, EventArgs e) {
        (resizeTimer).Stop();
        // Stopping first makes each tick one-shot. Resetting pendingWidth after use keeps a stray
        // tick from reapplying an old width, and the toolbar is sized before the host so both end
        // at the same width.
        if (pendingWidth>0) {
            dock.SetWidth(pendingWidth); // ツールバーの横幅を変更
            this.Width = pendingWidth;
            pendingWidth=0;
        }
    }
}



// ファイル入出力を行うクラス
internal sealed class BinarySerializer {
    protected System.IO.BinaryWriter writer; //書き込み
    protected System.IO.BinaryReader reader; //読み込み
    protected AccessMode mode; //入出力フラグ
    uint typeIndex; // ベクター図形テーブルの添え字用
    
    // 検索用ベクター図形名テーブル
    Dictionary<string, uint> indexByName=new Dictionary<string, uint>();
    // ソート用ベクター図形名テーブル
    Dictionary<uint,   string> nameByIndex=new Dictionary<uint,   string>();
    // ベクター図形 種別=ベクター図形名, ベクター図形 実体 (Type型)
    public Dictionary<string,Type> TypeRegistry = new Dictionary<string, Type>();
    /// <summary>
    /// ReadElement overwrites this with the class version that follows each 0xFFFF new-class
    /// marker; WriteElement does not use it.
    /// </summary>
    public ushort NewTypeMarker = 0xFFFF; //型の登録時に読み込んだ値

    //オブジェクトの初期化
    public BinarySerializer(Stream stream, AccessMode accessMode) {
        // 入出力フラグ
        mode = accessMode;

        // Only one of reader and writer is created, so an instance serves a single direction and
        // calls for the other direction find no object to use.
        if(mode==AccessMode.Read) {
            reader = new BinaryReader(stream);
        } else {
            writer = new BinaryWriter(stream);
        }
        
        // ベクター図形添え字用
        typeIndex=0;
        // ベクター図形辞書類用
        indexByName.Clear();
        nameByIndex.Clear();
    }

    // Shift_JIS(CP932)で文字書き込みのときの初期化子
    static Encoding shiftJis = Encoding.GetEncoding(StringResourceLoader.LookupString(-622420674));
    // Unicodeで文字書き込みのときの初期化子
    static Encoding unicode = Encoding.Unicode;
    
    //書き込みモードかどうかを返す
    public bool IsWriting() {
        BinarySerializer self = this ;
        return self.mode==AccessMode.Write;
    }

    // ベクター図形は Read/Write に汎用部があるから
    // Serialize を実装している
    public void SerializeElement (ISerializableElement element) {
        // Writes or reads only the element's own fields, without the class marker that
        // WriteElement and ReadElement add, so the reading side must already know the concrete
        // type.
        BinarySerializer self = this;
        // シリアライズ呼出
        element.Serialize(self);
    }

    // バイト列の数だけ読んで捨てる
    public void SkipBytes(int count) {
        BinarySerializer self = this;
        // BinaryReader.ReadBytes returns fewer bytes at the end of the stream, so near the end
        // fewer than count bytes may be skipped.
        self.reader.ReadBytes(count);
    }
    
//-----------------------------------------------------------------------------
    //1byte型の読み書き
    //バイトコードを書く
    public void Write(byte value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out byte value) {
        // Each Read overload fills a buffer the size of its type and decodes it with BitConverter
        // in the machine's byte order, while BinaryWriter always writes little-endian; the pairs
        // agree on little-endian machines.
        byte[] buffer=new byte[1];
        reader.Read(buffer, 0, 1);
        value=buffer[0];
    }

    //2byte型の読み書き
    //符号なし2byte整数を書く
    public void Write(ushort value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out ushort value) {
        byte[] buffer=new byte[2];
        reader.Read(buffer, 0, 2);
        value = BitConverter.ToUInt16(buffer, 0);
    }
    //符号あり2byte整数を書く
    public void Write(short value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read (out short value) {
        byte[] buffer = new byte[2];
        reader.Read(buffer, 0, 2);
        value = BitConverter.ToInt16(buffer, 0);
    }
    
    //4byte型の読み書き
    //符号なし4byte整数を書く
    public void Write(uint value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out uint value) {
        byte[] buffer = new byte[4];
        reader.Read(buffer, 0, 4);
        value = BitConverter.ToUInt32(buffer, 0);
    }
    //符号あり4byte整数を書く
    public void Write(int value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out int value) {
        byte[] buffer = new byte[4];
        reader.Read(buffer, 0, 4);
        value = BitConverter.ToInt32(buffer, 0);
    }

    //8byte型の読み書き
    //符号なし8byte整数を書く
    public void Write(ulong value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out ulong value) {
        byte[] buffer = new byte[8];
        reader.Read(buffer, 0, 8);
        value = BitConverter.ToUInt64(buffer, 0);
    }
    //符号あり8byte整数を書く
    public void Write(long value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out long value) {
        byte[] buffer = new byte[8];
        reader.Read(buffer, 0, 8);
        value = BitConverter.ToInt64(buffer, 0);
    }

    //単精度
    public void Write(float value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out float value) {
        byte[] buffer = new byte[4];
        reader.Read(buffer, 0, 4);
        value = BitConverter.ToSingle(buffer, 0);
    }
    //倍精度
    public void Write(double value) {
        BinarySerializer self = this;
        self.writer.Write(value);
    }
    public void Read(out double value) {
        byte[] buffer = new byte[8];
        reader.Read(buffer, 0, 8);
        value = BitConverter.ToDouble(buffer, 0);
    }

    //固定小数点型の読み書き
    public void Write(decimal value) {
        // Stored as an OLE Automation currency, a 64-bit integer scaled by 10,000, so at most four
        // decimal places survive; 1.5 is stored as 15000.
        Int64 currency = decimal.ToOACurrency(value);
        writer.Write(currency);
    }
    public void Read(out decimal value) {
        byte[] buffer = new byte[8];
        reader.Read(buffer, 0, 8);
        Int64 currency = BitConverter.ToInt64(buffer, 0);
        value = decimal.FromOACurrency(currency);
    }

    //日時型の読み書き
    public void Write(DateTime value) {
        DateTime utc = value.ToUniversalTime();
        // The tick difference is divided as an integer, so fractions of a second are dropped, and
        // the result is cast to a 32-bit int, so only four bytes are written. A local time is
        // first made UTC, so the stored value does not depend on the writer's time zone.
        Int64 seconds = (utc.ToBinary() - 5233041986427387904L)/10000000L; // 1970/01/01 UTC からの秒数
        writer.Write((Int32)seconds);
    }
    public void Read(out DateTime value) {
        DateTime stored = default(DateTime);
        int seconds;
        this.Read(out seconds);
        // Reverses Write: seconds is widened to long before the multiply, so the tick arithmetic
        // cannot overflow int. The UTC result is then turned into local time, which replaces the
        // intermediate value.
        DateTime utc = DateTime.FromBinary(5233041986427387904L+seconds*10000000L);  // 1970/01/01 UTC からの秒数
        value = stored = utc;
        value = stored.ToLocalTime();
    }

    //ブール型の読み書き
    public void Write(bool value) {
        // Booleans take four bytes, the same as an int, not one.
        int number = value ? 1 : 0; // int
        this.Write(number);
    }
    public void Read(out bool value) { BinarySerializer self=this;
        int number;
        self.Read(out number);

        // Any nonzero value reads as true.
        value = number == 0 ? false : true;
    }

    //文字列の読み書き
    public void WriteString(string text, int length) {
        // With a positive length the bytes are cut or zero-padded to exactly that many and no
        // length is written, so the reader must pass the same length. With zero or a negative
        // length, a variable-size prefix comes before the bytes.
        byte[] bytes = shiftJis.GetBytes(text);
        if(length>0) {
            Array.Resize<byte>(ref bytes, length);
        } else {
            // 長さを書く 255以上はushort，65534以上はuint
            uint count = (uint)bytes.Length;
            // Example: 10 bytes gives the single byte 0x0A; 300 bytes gives 0xFF and then the
            // ushort 300; 70000 bytes gives 0xFF, 0xFFFF and then the uint 70000. The ushort form
            // stops below 0xFFFE, leaving 0xFFFE free; ReadLength treats that value as the Unicode
            // flag.
            if(count>=0xFF) {
                writer.Write((byte)0xFF);
                if(count>=0xFFFE) {
                    writer.Write((ushort)0xFFFF);
                    writer.Write(count);
                } else {
                    writer.Write((ushort)count);
                }
            } else {
                writer.Write((byte)count);
            }
        }
        writer.Write(bytes);
    }

    //文字列の読み書き ここでBOMフラグ処理
    public void ReadString(out string text, int length) {
        bool isUnicode = false;
        uint count = (uint)length;
        
        // count is unsigned, so only a length of zero reads a prefix. A first prefix equal to the
        // flag value switches to UTF-16 and reads a second prefix as a character count; a second
        // flag yields the empty string. WriteString itself never writes the flag.
        if (count <= 0) {
            count = ReadLength(reader);
            
            if(count==0xFFFFFFFF) { //BOM付きUnicodeフラグ
                count=ReadLength(reader); isUnicode=true;

                if(count==0xFFFFFFFF) {
                    text = string.Empty; return;
                }
            }
        }

        // BOMフラグ
        long byteCount = isUnicode ? ((long)count * 2) : count;
        Stream source = reader.BaseStream;
        // Rejects sizes that cannot fit in one array before anything is allocated. On a seekable
        // stream it also rejects sizes larger than the bytes left; a non-seekable stream gets only
        // the int check. Example: a Unicode count of 10 needs 20 bytes, so a stream with 15 bytes
        // left throws.
        if (byteCount > int.MaxValue || (source.CanSeek && byteCount > source.Length - source.Position)) {
            throw new EndOfStreamException();
        }
        
        byte[] bytes = reader.ReadBytes((int)byteCount);
        text =  isUnicode ? unicode.GetString(bytes, 0, (int)byteCount) : shiftJis.GetString(bytes, 0, (int)byteCount);
    }
    /// <summary>
    /// Decodes the prefix written by WriteString. A byte below 0xFF is the length itself; otherwise
    /// a ushort follows. A ushort of 0xFFFE returns 0xFFFFFFFF as the Unicode flag, 0xFFFF means a
    /// uint length follows, and any other value is the length.
    /// </summary>
    private static uint ReadLength(BinaryReader source) {
        byte shortLength = source.ReadByte();
        if(shortLength<0xFF) return shortLength;
        ushort mediumLength = source.ReadUInt16();
        if(mediumLength==0xFFFE) return 0xFFFFFFFF;
        if(mediumLength==0xFFFF) { 
            uint longLength = source.ReadUInt32(); 
            return longLength;
        }
        return mediumLength;
    }

    //GUID 16バイトを記録する。
    public void Write(Guid value) {
        // The 16 bytes of ToByteArray go through Write(byte[]) with no length prefix, matching the
        // fixed 16-byte read below.
        byte[] bytes = value.ToByteArray();
        // 16バイトを書き込む
        this.Write(bytes);
    }
    public void Read(out Guid value) {
        byte[] bytes = new byte[16];
        reader.Read(bytes, 0, 16);
        value = new Guid(bytes);
    }

    // バイト配列を書く
    public void Write(byte[] bytes) {
        BinarySerializer self = this;
        // No length is written, so the reader must know the size; ReadBuffer reads as many bytes
        // as the array it is given holds.
        self.writer.Write(bytes);
    }
    // バイト配列に読み込む
    public void ReadBuffer(byte[] buffer) {
        BinarySerializer self = this;
        self.reader.Read(buffer, 0, buffer.Length);
    }
    
    //ベクター図形の読み書き
    public void ReadElement(out ISerializableElement element) {
        // Each element starts with a ushort marker: 0xFFFF introduces a class not yet seen in this
        // stream, 0x7FFF means a uint index follows, and any other value is the index itself.
        // Indices come from typeIndex exactly as WriteElement derives them, so a stream reads back
        // only through a fresh instance that meets elements in the order they were written.
        ushort marker;
        this.Read(out marker); // 読め！
        if(marker==0xFFFF) {
            Read(out NewTypeMarker);
            // クラス名
            ushort nameLength;
            this.Read(out nameLength);
            string className;
            this.ReadString(out className, nameLength);
            // New indices start at 0x8001. With typeIndex 0 the first class gets 0x8001; typeIndex
            // then advances twice, once for the class and once for the element, so a new class met
            // right after gets 0x8003. From typeIndex 0x7FFF on, the base is 0x80000001, and a
            // class name introduced twice throws from Add.
            indexByName.Add(className, typeIndex<0x7FFF?typeIndex+0x8001:typeIndex+0x80000001);
            nameByIndex.Add(typeIndex<0x7FFF?typeIndex+0x8001:typeIndex+0x80000001, className);
            Type type; 
            // The class must be registered in TypeRegistry under the same name, and
            // Activator.CreateInstance needs a public parameterless constructor.
            if(TypeRegistry.TryGetValue(className, out type)) {
                // new した。
                element = Activator.CreateInstance(type) as ISerializableElement;
            } else {
                throw new System.Collections.Generic.KeyNotFoundException(StringResourceLoader.LookupString(-622420722));
            }
            typeIndex++;
        }
        else {
            uint index;
            if(marker==0x7FFF) {
                this.Read(out index); 
            }
            else {
                index = marker;
            }
            string registeredName;
            // An index never introduced earlier in this stream throws, and so does a name that is
            // missing from TypeRegistry.
            if (nameByIndex.TryGetValue(index, out registeredName)) {
                Type registeredType;
                if(TypeRegistry.TryGetValue(registeredName, out registeredType)) {
                    // new した。
                    element = Activator.CreateInstance(registeredType) as ISerializableElement;
                } else {
                    throw new System.Collections.Generic.KeyNotFoundException(StringResourceLoader.LookupString(-622420722));
                }
            } else {
                throw new System.Collections.Generic.KeyNotFoundException(StringResourceLoader.LookupString(-622420627));
            }
        }
        // Counts this element, matching the increment in WriteElement, before its fields are read.
        typeIndex++;
        element.Serialize(this);
    }

    /// <summary>
    /// Throws before writing anything if the element's ClassId is not in TypeRegistry, the same
    /// registry the reading side needs to create the element.
    /// </summary>
    public void WriteElement(ISerializableElement element) {
        // ベクター図形辞書に登録されていなければエラー
        Type registeredType;
        if (!(TypeRegistry.TryGetValue(element.ClassId(), out registeredType))) {
            throw new KeyNotFoundException(StringResourceLoader.LookupString(-622420722));
        }

        
        // ベクター図形の添え字検索で，見つかってたら
        uint index;
        // A known class is written as its index alone: a ushort for indices below 0x80000001,
        // otherwise 0x7FFF followed by the full uint. Example: the first class written gets
        // 0x8001, so each later element of that class carries a two-byte marker.
        if (indexByName.TryGetValue(element.ClassId(), out index)) {
            if (index<0x80000001) {
                this.Write((ushort)index);
            } else {
                this.Write((ushort)0x7FFF);
                this.Write(index); // インデックス用
            }
        }

        
        // 見つかってない 
        else {
            // create index
            this.Write((ushort)0xFFFF);
            
            // The new-class record is the 0xFFFF marker, the ushort class version, the ushort name
            // length, then the name as that many bytes with no prefix; ReadElement reads these
            // parts in the same order.
            this.Write(element.ClassVersion());
            
            // クラス名
            ushort nameLength=(ushort)element.ClassId().Length;
            this.Write(nameLength);
            this.WriteString(element.ClassId(),nameLength);
            
            // 辞書登録
            indexByName.Add(element.ClassId(), typeIndex<0x7FFF?typeIndex+0x8001:typeIndex+0x80000001);
            nameByIndex.Add(typeIndex<0x7FFF?typeIndex+0x8001:typeIndex+0x80000001, element.ClassId());
            typeIndex++;
        }
        typeIndex++;

        // The element's fields follow directly after its marker, in the order its Serialize writes
        // them.
        element.Serialize(this);
    }
}


// ベクター図形共通のシリアライズ実装
internal abstract class SerializableElement : ISerializableElement {

    public uint Id;
    public byte Flags;
    public ushort LineWidth;
    public ushort ColorIndex;
    public ushort StyleIndex;
    public ushort FontIndex;
    public ushort Priority;
    
    /// <summary>
    /// Writes a fixed 15-byte header: Id as four bytes, Flags as one, then LineWidth, ColorIndex,
    /// StyleIndex, FontIndex and Priority as two bytes each. The read branch takes them in the same
    /// order, and subclasses add their fields after calling this.
    /// </summary>
    public virtual void Serialize(BinarySerializer serializer) { // ベクター図形共通のシリアライズ実装
        BinarySerializer target = serializer;
        if(target.IsWriting()) {
            serializer.Write(Id); 
            serializer.Write(Flags);

            serializer.Write(LineWidth); 
            serializer.Write(ColorIndex); 
            serializer.Write(StyleIndex);
            serializer.Write(FontIndex);
            serializer.Write(Priority); 
        }
        
        // read!
        else {
            serializer.Read(out Id); 
            serializer.Read(out Flags);

            serializer.Read(out LineWidth); 
            serializer.Read(out ColorIndex); 
            serializer.Read(out StyleIndex);
            serializer.Read(out FontIndex);
            serializer.Read(out Priority); 
        }
    }


    // ベクター図形のバージョンを返す
    public virtual ushort ClassVersion() { return 700; }

    // ベクター図形種類を返す
    public abstract string ClassId();
    
    /// <summary>
    /// Resets only Id, StyleIndex and FontIndex to 0 and Priority to 2; Flags, LineWidth and
    /// ColorIndex keep their current values.
    /// </summary>
    public void ResetDefaults ()  {
        Id = 0;
        StyleIndex = 0;
        FontIndex = 0;
        Priority = 2;
    }
    
}//ベクター図形クラス


internal sealed partial class FilterableTreeNode : TreeItemBase  { //画層
   EditorHost document; //インプレイスの呼び先
   ItemList<IShape> primaryShapes = new ItemList<IShape>(); //図形のリスト
   ItemList<IShape> secondaryShapes = new ItemList<IShape>(); //図形のリスト
   ItemList<IShape> markerShapes = new ItemList<IShape>(); //図形のリスト

   /// <summary>
   /// Dimensions behind GetAspectRatio; Resize changes them only when the ratio changes.
   /// </summary>
   public int Width;
   public int Height;
   string name; //画層名
   internal string pendingName;
   /// <summary>
   /// Read by IsChecked and IsMarked and changed by SetMarked; DetachAndFindActive returns the
   /// first node in which it is set.
   /// </summary>
   bool isChecked;
   /// <summary>
   /// Backs IsBusy and SetBusy, the flag that Populate sets through the tree and that TryGetState
   /// gathers.
   /// </summary>
   bool isExpanded;

   /// <summary>
   /// A zero width or height replaces both with the host's defaults. New nodes start with image 1
   /// and the busy flag set.
   /// </summary>
   public FilterableTreeNode(EditorHost host, string nodeName, int width, int height) : base(string.Empty) { 
      document = host;
      name = nodeName;

      Width = width;
      Height = height;
      if(Width==0 || Height==0) {
          Width=host.Items.DefaultWidth;
          Height=host.Items.DefaultHeight;
      }

      ImageIndex = 1;
      
      SetBusy(true);  

      primaryShapes.Clear();
      secondaryShapes.Clear();
      markerShapes.Clear();
   }

   //表示幅 / 高さを返す
   public float GetAspectRatio() {
      FilterableTreeNode self = this;
      // Example: 200 by 100 gives 2.0.
      return (float)self.Width/self.Height;
   }
   /// <summary>
   /// Zero sizes, an unchanged ratio or a current ratio of 0 return false and leave Width and
   /// Height as they were. Otherwise every shape gets a uniform scale of newRatio/currentRatio:
   /// going from 200x100 (2.0) to 300x100 (3.0) scales by 1.5 on both axes. Only primary or
   /// secondary shapes make the result true; marker shapes are scaled but not counted.
   /// </summary>
   public bool Resize(int width, int height) {
      if(width==0 || height==0) return false;
      float currentRatio=GetAspectRatio();
      float newRatio=(float)width/(float)height;
      if(currentRatio!=0.0f && currentRatio!=newRatio) { FilterableTreeNode self=this;
         Matrix matrix=null;
         TransformMatrix transform=null;
         try {
             matrix=new Matrix();//アフィン変換行列
             matrix.Scale(newRatio/currentRatio, newRatio/currentRatio);
             
             transform=new TransformMatrix(matrix);
             // Clearing the local hands the matrix to the TransformMatrix, so once that exists the
             // finally block disposes only the TransformMatrix; a failure before that point
             // disposes the bare matrix.
             matrix=null;

             // ベクター図形画層データを更新
             using (Graphics graphics=document.CreateGraphics()) {
                foreach (IShape shape in self.primaryShapes) {
                    shape.Highlight(graphics, document, transform, true);
                }
                foreach (IShape shape in self.secondaryShapes) {
                    shape.Highlight(graphics, document, transform, true);
                }
                foreach (IShape shape in self.markerShapes) {
                    shape.Highlight(graphics, document, transform, true);
                }
             }
         } finally { //使い終わったら破棄
            if(matrix!=null) { matrix.Dispose(); matrix=null; }
            if(transform!=null)  { transform.Dispose(); transform=null; }
         }

         // 寸法を更新
         self.Width=width;
         self.Height=height;
         
         return primaryShapes.Count>0 || secondaryShapes.Count>0;
      }
      return false;
   }

   //画層名を返す
   public override string ToString() {
      FilterableTreeNode self=this;
      return self.name;
   }
   //画層名を返す
   public string GetName() { FilterableTreeNode self=this;
      return self.name;
   }
   /// <summary>
   /// TreeView is used without a null check, so the node must already belong to a tree view.
   /// </summary>
   public void Rename(string newName)  {
      name=newName;
      TreeView.Refresh();
   }

   public override bool IsChecked() { FilterableTreeNode self=this;
      return self.isChecked;
   }

   // 途中に画層追加
   public override void Reset()  { 
      // Adds an empty-named child of the same size at the end of Nodes, opens this node and starts
      // editing the child's label, which shows the panel's default text until edited.
      FilterableTreeNode child=new FilterableTreeNode(document,string.Empty, Width, Height);
      child.Text=ProjectTreePanel.defaultNodeLabel;
      child.pendingName=null;
      Nodes.Add(child);
      Expand(); //ツリー開く
      child.BeginEdit();
   }
    
   public override bool IsBusy() { FilterableTreeNode self=this;
      return self.isExpanded;
   }
   public override void SetBusy(bool value) {
      isExpanded=value;
   }
   
   // 自身と子の状態を返す
   public override bool TryGetState(out bool allOff, ref bool anyChecked) {
      // Returns true only when this node and every visited child report busy; allOff is true only
      // when none do. anyChecked is only ever set, never cleared. The loop stops at the first mix
      // of on and off, so later children are not visited and add nothing to anyChecked. Example: a
      // busy node with one busy child and one idle child returns false with allOff false.
      allOff=!IsBusy();
      bool allOn=IsBusy();
      if(isChecked) anyChecked=true;
      
      foreach(IElementContainer child in Nodes) { 
          if(child==null) continue;
          bool childOff;
          if(!(child.TryGetState(out childOff, ref anyChecked))) {
              allOn=false;
          }
          if(!childOff) allOff=false;
          if (!allOn && !allOff) break;
      }
      return allOn;
   }
   
   //状態を変更する
   public override void Populate(bool value, List<FilterableTreeNode> changed) { 
      // Children are visited even when this node already had the value, so calling this on any
      // node brings its whole subtree in line.
      if(IsBusy()!=value) {
         SetBusy(value);
         // Each node whose state changes is recorded and gains a reference held by that list.
         if(changed!=null) { //nullじゃなければ自身追加
            changed.Add(this);
            AddRef();
         }
      }
      //ノードの数だけまわす
      foreach(IElementContainer child in Nodes) {
         if(child==null) continue;
         child.Populate(value, changed);
      }
   }

   //ツリービューから自身を取り除く
   public void RemoveSelf() {
      // Takes the node out of its tree, then drops one reference through Release.
      Remove();
      Release();
   }

   //全ベクター図形を除去
   public override void Flush() { 
      // Each shape loses its parent layer and is invalidated before its list is cleared. Child
      // nodes are only released and removed, not flushed through this method.
      foreach(IShape shape in primaryShapes) {
         // ベクター図形クラス
         shape.AddSegment(null);
         shape.Invalidate();
      }
      primaryShapes.Clear();
      foreach(IShape shape in secondaryShapes) {
         // ベクター図形クラス
         shape.AddSegment(null);
         shape.Invalidate();
      }
      secondaryShapes.Clear();
      foreach(IShape shape in markerShapes) {
         // ベクター図形クラス
         shape.AddSegment(null);
         shape.Invalidate();
      }
      markerShapes.Clear();
      if(Nodes.Count>0) { // 子がおるなら
         foreach(IElementContainer child in Nodes) {
            if(child!=null) child.Release();
         }
         Nodes.Clear();
      }
   }

   // ベクター図形の親画層を外し，最初のチェック済み画層を返す
   public override FilterableTreeNode DetachAndFindActive() {
      // Clears the parent of every shape in this subtree. The result is the first checked node in
      // pre-order, this node before its children.
      foreach(IShape shape in primaryShapes) {
         // ベクター図形クラス
         shape.AddSegment(null);
      }
      foreach(IShape shape in secondaryShapes) {
          shape.AddSegment(null);
      }
      foreach(IShape shape in markerShapes) {
          shape.AddSegment(null);
      }
      // After a checked node is found, the remaining children are still walked so their shapes are
      // detached too.
      FilterableTreeNode found = isChecked?this:null;
      foreach(System.Windows.Forms.TreeNode node in Nodes) {
          FilterableTreeNode child = node as FilterableTreeNode;
          if (child!=null) {
              if (found==null) {
                  found = child.DetachAndFindActive();
              } else {
                  child.DetachAndFindActive();
              }
          }
      }
      return found;
   }

   // ベクター図形の親画層を更新
   public void AttachShapes() {
      // Reverses DetachAndFindActive for the whole subtree; child nodes that are not
      // FilterableTreeNode are skipped.
      foreach(IShape shape in primaryShapes) {
         // ベクター図形クラス
         shape.AddSegment(this);
      }
      foreach(IShape shape in secondaryShapes) {
          shape.AddSegment(this);
      }
      foreach(IShape shape in markerShapes) {
          shape.AddSegment(this);
      }
      //子画層がおる場合はさらに呼ぶ
      foreach(System.Windows.Forms.TreeNode node in Nodes) {
          FilterableTreeNode child = node as FilterableTreeNode;
          if(child!=null) {
            child.AttachShapes();
          }
      }
   }

   // ベクター図形図形情報を返す
   public bool IsMarked() { FilterableTreeNode self=this;
      return self.isChecked;
   }
   // ベクター図形図形情報を設定
   public void SetMarked(bool value) {
      // Image 2 marks a checked layer and image 1 an unchecked one, the constructor's default; an
      // unchanged value changes nothing.
      if(isChecked!=value) {
         isChecked=value;
         if(value) ImageIndex=2;
         else ImageIndex=1;
      }
   }
   
   // ベクター図形の画層テーブルを更新
   public void AddShape(IShape shape, bool checkExisting) {
      ItemList<IShape> list;
      // The Primary bit wins over Secondary when both are set. Marker is chosen only when the kind
      // equals Marker exactly, and any other kind leaves the shape unadded.
      if((shape.GetKind() & ShapeKind.Primary)==ShapeKind.Primary) {
         list=primaryShapes;
      } else if((shape.GetKind() & ShapeKind.Secondary)==ShapeKind.Secondary) {
         list=secondaryShapes;
      } else if(shape.GetKind()==ShapeKind.Marker) {
         list=markerShapes;
      } else {
         return;
      }

      bool needsNewId=false;
      // With checkExisting, an ier match that is this same object means the shape is already here,
      // so nothing changes; a match with another object forces a fresh Id. In both remaining cases
      // the shape is detached from where it was before it joins this layer.
      if(checkExisting) {
         IShape existing;
         // 同じベクター図形が見つかった（画層）
         if(list.ier(shape, out existing)) {
             // 同じ画層リストに登録した場合は何もしない
             if (Object.ReferenceEquals(shape, existing)) {
                 return;
             }
             needsNewId=true;
         }
         // 画層帳から削除
         shape.Detach();
      }
      // ベクター図形に親画層を登録
      shape.AddSegment(this);
      // ベクター図形のIDを設定
      if(needsNewId || shape.GetId()==0) { //ID
          // An Id of 0 counts as unassigned. Ids come from the document's shared counter,
          // post-incremented: if NextId is 5 the shape gets 5 and the counter moves to 6.
          shape.SetId(document.Items.NextId++);
      }
      // 画層リストに登録
      list.ieu(shape);
   }
    
   /// <summary>
   /// Picks the list the same way as AddShape. Only a shape actually removed is taken out of
   /// editing, invalidated and left without a parent, and only then is true returned.
   /// </summary>
   public bool RemoveShape(IShape shape) { 
      ItemList<IShape> list;
      if((shape.GetKind() & ShapeKind.Primary)==ShapeKind.Primary) {
         list=primaryShapes;
      } else if((shape.GetKind() & ShapeKind.Secondary)==ShapeKind.Secondary) {
         list=secondaryShapes;
      } else if(shape.GetKind()==ShapeKind.Marker) {
         list=markerShapes;
      } else {
         return false;
      }
      if(list.Remove(shape)) {
         shape.SetEditing(false);
         shape.Invalidate();
         shape.AddSegment(null);
         return true;
      }
      return false;
   }
    
}//FilterableTreeNode


// 楕円弧のベクター図形
internal sealed class EllipseArcElement : SerializableElement {
    
     public double CenterX;
     public double CenterY;
     public double RadiusX;
     public double StartAngle;
     public double SweepAngle;
     public double Rotation;
     public double RadiusY;
     public uint Style;

    /// <summary>
    /// After the 15-byte common header come seven doubles (CenterX, CenterY, RadiusX, StartAngle,
    /// SweepAngle, Rotation, RadiusY) and then Style as four bytes, 60 bytes in all. RadiusY
    /// follows Rotation, not RadiusX, and both branches must keep this order.
    /// </summary>
    public override void Serialize(BinarySerializer serializer) { 
        BinarySerializer target = serializer;
        // ベクター図形共通部
        base.Serialize(target);
        
        if(target.IsWriting()) {
            serializer.Write(CenterX);
            serializer.Write(CenterY);
            serializer.Write(RadiusX);
            serializer.Write(StartAngle);
            serializer.Write(SweepAngle);
            serializer.Write(Rotation);
            serializer.Write(RadiusY);
            serializer.Write(Style);
        }else {
            serializer.Read(out CenterX);
            serializer.Read(out CenterY);
            serializer.Read(out RadiusX);
            serializer.Read(out StartAngle);
            serializer.Read(out SweepAngle);
            serializer.Read(out Rotation);
            serializer.Read(out RadiusY);
            serializer.Read(out Style);
        }
    }

    // ベクター図形種類を返す
    public override string ClassId() {    return StringResourceLoader.LookupString(-622420322); }


    // 周囲（長さ）を返す
    public double ComputeArcLength() {
        // Approximates the length by summing chords between points 0.05 apart in angle, in radians
        // as Cos and Sin take them. The horizontal semi-axis is RadiusX and the vertical one is
        // RadiusX times RadiusY; centre and rotation do not change a length and are not used.
        double result = 0d;
        double x = RadiusX;
        double y = RadiusX * RadiusY;
        // A negative sweep becomes the same range run forwards, so ss is never above ee.
        double ss = (SweepAngle > 0d) ? StartAngle : StartAngle + SweepAngle;
        double ee = (SweepAngle > 0d) ? StartAngle + SweepAngle : StartAngle;
        double xs = x * System.Math.Cos(ss);
        double ys = y * System.Math.Sin(ss);
        const double step = 0.05; //a percentage of length

        // The loop stops at the last whole step not past ee, so a leftover piece shorter than 0.05
        // is not counted and a sweep under 0.05 gives 0. Example: with both radii 1 and a sweep of
        // pi/2, 31 chords of about 0.049995 sum to about 1.5498, against the exact 1.5708.
        for (double i = ss+step; i <= ee; i += step)
        {
            double xl = x * System.Math.Cos(i);
            double yl = y * System.Math.Sin(i);
            result += System.Math.Sqrt(System.Math.Pow(xs - xl, 2d) + System.Math.Pow(ys - yl, 2d));
            xs = xl;
            ys = yl;
        }

        return result;
    }
    
}
