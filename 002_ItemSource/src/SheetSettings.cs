/*
 * Holds the application's window, loading, table and text settings, and reads or writes them as
 * one XML file under a shared settings folder. The constructor and ResetDefaults fill every field
 * with defaults. LoadConfig parses a file first and resets to defaults only after parsing
 * succeeds, then overwrites whatever the file's elements supply. SaveConfig writes the same
 * element names back. Paths ending in ".xml" are read or written as plain XML, and any other
 * extension goes through StreamCodec. The nested classes describe one summary table (layout, item
 * set, type), its editable item lists, and how items are labelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// 設定を格納するクラス
/// </summary>
internal sealed partial class SheetSettings
{
    /// <summary>
    /// ResetDefaults and a successful LoadConfig set all three flags to false; neither SaveConfig
    /// overload changes them.
    /// </summary>
    public bool IsModified;
    public bool IsLoaded;
    public bool IsStale;

    // 共有リソースを保存するフォルダ
    public static string SettingsFolder;
    // 設定ファイルのパス名
    private static string ConfigFilePath;

    /// <summary>
    /// Defaults come from the primary screen size, and a Form element with a positive width and
    /// height replaces them.
    /// </summary>
    public Size WindowSize;
    public bool IsMaximized;
    public string Title;
    public int ScalePercent;
    public bool ShowGrid;
    public int LogLevel;
    public bool AutoFit;
    public int SheetCount;
    public int PageCount;
    public bool ShowHeader;

    /// <summary>
    /// These four are created once here, and ResetDefaults and LoadConfig change them in place
    /// rather than replacing them.
    /// </summary>
    public TextOptions PrimaryOptions = new TextOptions();
    public TextOptions SecondaryOptions = new TextOptions();
    public TextStyle HeaderStyle = new TextStyle();
    public TextStyle SecondaryHeaderStyle = new TextStyle();
    /// <summary>
    /// ResetDefaults refills these with 5 primary and 3 secondary tables; a loaded file replaces a
    /// list only when it has at least one matching element.
    /// </summary>
    public List<SummaryTable> PrimaryTables = new List<SummaryTable>();
    public List<SummaryTable> SecondaryTables = new List<SummaryTable>();

    /// <summary>
    /// SaveConfig starts each save from this empty root element, so the document root is always
    /// Config.
    /// </summary>
    const string sXmlTemplate =
@"<?xml version=""1.0""?>
<Config>
</Config>
";

    /// <summary>
    /// Runs once, so ConfigFilePath is fixed from the folder computed here; assigning
    /// SettingsFolder later does not move ConfigFilePath.
    /// </summary>
    static SheetSettings()
    {
        // Two nested folders below the machine-wide application data folder, shared by all users.
        SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sydetro");
        SettingsFolder = Path.Combine(SettingsFolder, "DaldeDex");
        ConfigFilePath = Path.Combine(SettingsFolder, "Startup.xml");
    }

    /// <summary>
    /// メンバ変数初期化処理
    /// </summary>
    public SheetSettings() {
        // The constructor reads the primary screen through ResetDefaults, so building an instance
        // needs a screen to query.
        this.ResetDefaults();
    }

    #region インスタンス－メソッド

    /// <summary>
    /// (メソッド）メンバ変数初期化処理
    /// </summary>
    public void ResetDefaults() {
        // ウィンドウサイズは700x400、画面がそれより小さければ画面サイズ
        Rectangle area = Screen.PrimaryScreen.Bounds;
        // If either screen side is too small, both sides come from the screen: a 1024x300 screen
        // gives 1024x300, not 700x300.
        int wid = area.Width, hgt = area.Height;
        if (wid < 700 || hgt < 400) {
            WindowSize = new Size(wid,hgt);
        }
        else {
            WindowSize = new Size(700,400);
        }

        IsMaximized = false;
        // 20 is also the fallback LoadConfig uses when a stored value falls outside 1 to 100.
        ScalePercent = 20;
        ShowGrid = false;
        LogLevel = 1;
        Title = @"C:\ツール\部品";

        // Clearing first keeps exactly 5 tables with indexes 0 to 4 when defaults are applied
        // again.
        PrimaryTables.Clear();
        for (int i = 0; i < 5; i++) {
            SummaryTable table = new SummaryTable();
            table.ResetDefaults(i, false);
            PrimaryTables.Add(table);
        }
        SecondaryTables.Clear();
        for (int i = 0; i < 3; i++) {
            SummaryTable table = new SummaryTable();
            table.ResetDefaults(i, true);
            SecondaryTables.Add(table);
        }

        // The bool picks the secondary variant of each default, and the same pairing is passed to
        // LoadConfig and SaveConfig on these objects.
        PrimaryOptions.ResetDefaults(false);
        SecondaryOptions.ResetDefaults(true);
        AutoFit = true;
        SheetCount = 1;
        PageCount = 1;
        HeaderStyle.ResetDefaults(false);
        SecondaryHeaderStyle.ResetDefaults(true);
        ShowHeader = true;

        IsModified = false;
        IsLoaded = false;
        IsStale = false;
    }

    /// <summary>
    /// 設定ファイルを読み込む:テンポラリファイルを使う場合
    /// </summary>
    /// <returns>読込処理の成功失敗</returns>
    public bool LoadConfig(bool temporary) {
        // Both paths use the folder and base name of ConfigFilePath and change only the suffix;
        // whether a path is read as plain XML or through StreamCodec is decided in
        // LoadConfig(string).
        if (temporary) {
            return this.LoadConfig(Path.Combine(Path.GetDirectoryName(ConfigFilePath), Path.GetFileNameWithoutExtension(ConfigFilePath) + StringResourceLoader.LookupString(-622458462)));
        }
        // This rebuilds the same path as ConfigFilePath, because that file already ends in ".xml".
        return this.LoadConfig(Path.Combine(Path.GetDirectoryName(ConfigFilePath), Path.GetFileNameWithoutExtension(ConfigFilePath) + ".xml"));
    }

    /// <summary>
    /// XMLファイルから値を読み込む
    /// </summary>
    /// <returns>読込処理の成功失敗</returns>
    public bool LoadConfig(string path) {
        // A local document is used so that a failed read leaves the current field values
        // untouched.
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops the document from fetching external DTDs or entities while
        // loading.
        xmlDoc.XmlResolver = null;
        string filePath = path;
        // A null path falls back to the main settings file.
        if (filePath == null) {
            filePath = ConfigFilePath;
        }
        try {
            // The comparison ignores case, so ".XML" is also loaded as plain text.
            if (String.Compare(Path.GetExtension(filePath), ".xml", true) == 0) {
                xmlDoc.Load(filePath);
            }
            else {
                using (MemoryStream stream = new MemoryStream()) {
                    // Any other extension is decoded into memory first; a false result or any
                    // exception returns false before any field is changed.
                    if (!StreamCodec.DecryptFile(filePath, stream, StringResourceLoader.LookupString(-622416741))) {
                        return false;
                    }
                    xmlDoc.Load(stream);
                }
            }
        }
        catch (Exception) {
            // Every load or parse error reaches here, so callers only see false and the current
            // values stay in place.
            return false;
        }

        // 初期化
        this.ResetDefaults();

        // Table elements are collected by the number in their names first and turned into tables
        // after the loop, so the position of an element in the file does not matter.
        GroupDictionary<int, XmlNode> primaryNodes = new GroupDictionary<int, XmlNode>();
        GroupDictionary<int, XmlNode> secondaryNodes = new GroupDictionary<int, XmlNode>();

        // XMLの要素ごとに処理
        foreach (XmlNode eachNode in xmlDoc.DocumentElement) {
            // Element names are matched without regard to case; unknown elements are ignored, and
            // settings without an element keep their defaults.
            XmlAttributeCollection eachAttributes = eachNode.Attributes;

            // ウィンドウフォームに関わる値
            if (String.Compare(eachNode.Name, "Form", true) == 0) {
                // A missing or non-positive size keeps the default window size from ResetDefaults.
                Size size = XmlAttributeParser.GetSize(eachAttributes["Size"]);
                if (size.Width > 0 && size.Height > 0) {
                    WindowSize = size;
                }
                IsMaximized = XmlAttributeParser.GetBool(eachAttributes["RunWithTopMostWindow"]);
                continue;
            }

            if (String.Compare(eachNode.Name, "Loading", true) == 0) {
                ScalePercent = XmlAttributeParser.GetInt(eachAttributes["UnitCacheSize"]);
                // Out-of-range values fall back to 20: 0 or 150 become 20, and 50 is kept.
                if (ScalePercent <= 0 || 100 < ScalePercent) {
                    ScalePercent = 20;
                }
                ShowGrid = XmlAttributeParser.GetBool(eachAttributes["UnitLogEnabled"]);
                // LogLevel changes only when the attribute exists; otherwise it keeps the default
                // of 1.
                if (eachAttributes["UnitLogLevel"] != null) {
                    LogLevel = XmlAttributeParser.GetInt(eachAttributes["UnitLogLevel"]);
                }
                Title = XmlAttributeParser.GetTrimmedValue(eachAttributes["UnitPath"], false);
                // An empty or whitespace-only path falls back to the same default path
                // ResetDefaults sets.
                if (String.IsNullOrEmpty(Title)) {
                    Title = @"C:\ツール\部品";
                }
                // A missing attribute means true, matching the default.
                if (eachAttributes[StringResourceLoader.LookupString(-622417105)] != null) {
                    ShowHeader = XmlAttributeParser.GetBool(eachAttributes[StringResourceLoader.LookupString(-622417105)]);
                }
                else {
                    ShowHeader = true;
                }
            }
            else if (String.Compare(eachNode.Name, 0, StringResourceLoader.LookupString(-622417150), 0, 9, true) == 0) {
                int index;
                // The first 9 characters of the name are the prefix, and the rest must be an
                // integer: a prefix followed by "3" stores the node under 3, and a name with a
                // non-numeric tail is skipped.
                if (int.TryParse(eachNode.Name.Substring(9), out index)) {
                    primaryNodes[index] = eachNode;
                }
            }
            else if (String.Compare(eachNode.Name, 0, StringResourceLoader.LookupString(-622417134), 0, 9, true) == 0) {
                int index;
                if (int.TryParse(eachNode.Name.Substring(9), out index)) {
                    secondaryNodes[index] = eachNode;
                }
            }
            else if (String.Compare(eachNode.Name, StringResourceLoader.LookupString(-622417054), true) == 0) {
                PrimaryOptions.LoadConfig(eachNode, false);
            }
            else if (String.Compare(eachNode.Name, StringResourceLoader.LookupString(-622417040), true) == 0) {
                SecondaryOptions.LoadConfig(eachNode, true);
            }
            else if (String.Compare(eachNode.Name, StringResourceLoader.LookupString(-622417084), true) == 0) {
                // All three values are read from a single element that SaveConfig writes together.
                AutoFit = XmlAttributeParser.GetBool(eachAttributes[StringResourceLoader.LookupString(-622457368)]);
                SheetCount = XmlAttributeParser.GetInt(eachAttributes[StringResourceLoader.LookupString(-622457232)]);
                PageCount = XmlAttributeParser.GetInt(eachAttributes[StringResourceLoader.LookupString(-622457219)]);
            }
            else if (String.Compare(eachNode.Name, StringResourceLoader.LookupString(-622417065), true) == 0) {
                HeaderStyle.LoadConfig(eachNode, false);
            }
            else if (String.Compare(eachNode.Name, StringResourceLoader.LookupString(-622416985), true) == 0) {
                SecondaryHeaderStyle.LoadConfig(eachNode, true);
            }
        }

        // Without any table element, the default tables from ResetDefaults stay in place.
        if (primaryNodes.Count > 0) {
            PrimaryTables.Clear();
            // Tables get 0-based positions in enumeration order, while their element names count
            // from 1.
            int index = 0;
            foreach (XmlNode tableNode in primaryNodes.Values) {
                SummaryTable table = new SummaryTable();
                table.LoadConfig(tableNode, index++, false);
                PrimaryTables.Add(table);
            }
        }
        if (secondaryNodes.Count > 0) {
            SecondaryTables.Clear();
            int index = 0;
            foreach (XmlNode tableNode in secondaryNodes.Values) {
                SummaryTable table = new SummaryTable();
                table.LoadConfig(tableNode, index++, true);
                SecondaryTables.Add(table);
            }
        }

        // The flags are cleared after loading because the fields now match what is stored on disk.
        IsModified = false;
        IsLoaded = false;
        IsStale = false;
        return true;
    }

    /// <summary>
    /// メンバ変数値をXMLでファイル保存する:テンポラリファイルを作成する場合
    /// </summary>
    /// <returns>保存処理の成功失敗</returns>
    public bool SaveConfig(bool temporary) {
        // Uses the same two paths as LoadConfig(bool), so a save followed by a load with the same
        // flag reads back the same file.
        if (temporary) {
            return this.SaveConfig(Path.Combine(Path.GetDirectoryName(ConfigFilePath), Path.GetFileNameWithoutExtension(ConfigFilePath) + StringResourceLoader.LookupString(-622458462)));
        }
        return this.SaveConfig(Path.Combine(Path.GetDirectoryName(ConfigFilePath), Path.GetFileNameWithoutExtension(ConfigFilePath) + ".xml"));
    }

    /// <summary>
    /// メンバ変数値をXMLでファイル保存する
    /// </summary>
    /// <returns>保存処理の成功失敗</returns>
    public bool SaveConfig(string path) {
        // XmlDocumentを作成
        XmlDocument xmlDoc = new XmlDocument();
        // The document is built completely in memory before any file access, so a failed write
        // leaves no half-built document on disk.
        xmlDoc.LoadXml(sXmlTemplate);
        XmlElement elem = xmlDoc.CreateElement("Form");
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "Size" , WindowSize);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "RunWithTopMostWindow" , IsMaximized);
        xmlDoc.DocumentElement.AppendChild(elem);

        elem = xmlDoc.CreateElement("Loading");
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "UnitCacheSize" , ScalePercent);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "UnitLogEnabled" , ShowGrid);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "UnitLogLevel" , LogLevel);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , "UnitPath" , Title);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , StringResourceLoader.LookupString(-622417105) , ShowHeader);
        xmlDoc.DocumentElement.AppendChild(elem);

        // Numbering starts at 1 in each list, so the first primary table is written as the prefix
        // followed by "1", which LoadConfig parses back.
        int n = 1;
        foreach (SummaryTable table in PrimaryTables) {
            // The prefix must be exactly 9 characters long for LoadConfig's Substring(9) to
            // separate out the number.
            elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417150) + n.ToString());
            table.SaveConfig(xmlDoc, elem);
            xmlDoc.DocumentElement.AppendChild(elem);
            n++;
        }
        n = 1;
        foreach (SummaryTable table in SecondaryTables) {
            elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417134) + n.ToString());
            table.SaveConfig(xmlDoc, elem);
            xmlDoc.DocumentElement.AppendChild(elem);
            n++;
        }

        // The options, counts and header styles are written under the same names LoadConfig looks
        // for, each as its own element.
        elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417054));
        PrimaryOptions.SaveConfig(xmlDoc, elem);
        xmlDoc.DocumentElement.AppendChild(elem);
        elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417040));
        SecondaryOptions.SaveConfig(xmlDoc, elem);
        xmlDoc.DocumentElement.AppendChild(elem);

        elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417084));
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , StringResourceLoader.LookupString(-622457368) , AutoFit);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , StringResourceLoader.LookupString(-622457232) , SheetCount);
        XmlAttributeWriter2.AppendAttribute(xmlDoc , elem.Attributes , StringResourceLoader.LookupString(-622457219) , PageCount);
        xmlDoc.DocumentElement.AppendChild(elem);

        elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622417065));
        HeaderStyle.SaveConfig(xmlDoc, elem);
        xmlDoc.DocumentElement.AppendChild(elem);
        elem = xmlDoc.CreateElement(StringResourceLoader.LookupString(-622416985));
        SecondaryHeaderStyle.SaveConfig(xmlDoc, elem);
        xmlDoc.DocumentElement.AppendChild(elem);

        // The document is finished before the path is chosen; a null path writes to the main
        // settings file.
        string filePath = path;
        if (filePath == null) {
            filePath = ConfigFilePath;
        }
        try {
            // The settings folder may not exist yet on a new machine.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            // The extension check matches LoadConfig, so a file is always read back in the format
            // it was written in.
            if (String.Compare(Path.GetExtension(filePath), ".xml", true) == 0) {
                xmlDoc.Save(filePath);
            }
            else {
                // The XML is serialized into memory first and then passed to StreamCodec, which
                // writes the encoded file.
                using (MemoryStream stream = new MemoryStream()) {
                    xmlDoc.Save(stream);
                    if (!StreamCodec.EncryptToFile(stream, filePath, StringResourceLoader.LookupString(-622416741), true, true)) {
                        return false;
                    }
                }
            }
        }
        catch (Exception) {
            // Any failure, including folder creation, returns false, and the in-memory settings
            // are not changed.
            return false;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// 集計表の設定を編集するときの項目リスト
    /// </summary>
    public sealed class SummaryBuilder
    {
        /// <summary>
        /// Null when the builder is for a new table; dru and the SummaryTable(SummaryBuilder)
        /// constructor both check this.
        /// </summary>
        public SummaryTable Source;
        public SummaryTable.ELandaniaShuukeiType Type;
        public string Name;
        public SummaryTable.ColumnKind Kind;
        public ItemList<ItemLabel> CandidateItems = new ItemList<ItemLabel>();
        public List<ItemLabel> SelectedItems = new List<ItemLabel>();
        public ItemList<ItemLabel> PendingItems = new ItemList<ItemLabel>();
        public List<ItemLabel> RemovedItems = new List<ItemLabel>();

        /// <summary>
        /// Starts with every default item for the table type as a candidate, then moves the table's
        /// selected items out of it, then moves excluded items out of the pending list. A selected
        /// item that ier does not find among the candidates is dropped.
        /// </summary>
        public SummaryBuilder(bool extended, SummaryTable table, string[] categoryNames) {
            Source = table;
            Type = table.TableType;
            Name = table.Name;
            Kind = table.Kind;
            // The lists start empty because their initializers just created them, so these clears
            // have no effect here.
            CandidateItems.Clear();
            SelectedItems.Clear();
            PendingItems.Clear();
            RemovedItems.Clear();
            foreach (ItemSet.EKoumoku item in ItemSet.GetDefaultItems(extended, Type, false)) {
                CandidateItems.ieu(new ItemLabel(item, false, categoryNames));
            }
            foreach (ItemSet.EKoumoku item in table.ItemSet.SelectedItems) {
                ItemLabel label;
                // The lookup key is a new ItemLabel, and ItemLabel.Equals compares only Item, so
                // it matches the candidate with the same item whatever its label text.
                if (CandidateItems.ier(new ItemLabel(item, false, categoryNames), out label)) {
                    SelectedItems.Add(label);
                    PendingItems.ieu(label);
                    CandidateItems.Remove(label);
                }
            }
            // Only items that are already pending can become removed, so an excluded item that is
            // not selected is ignored.
            foreach (ItemSet.EKoumoku item in table.ItemSet.ExcludedItems) {
                ItemLabel label;
                if (PendingItems.ier(new ItemLabel(item, false, categoryNames), out label)) {
                    RemovedItems.Add(label);
                    PendingItems.Remove(label);
                }
            }
        }

        /// <summary>
        /// For a new table: every default item starts as selected and pending, and then the default
        /// excluded items move from pending to removed.
        /// </summary>
        public SummaryBuilder(bool extended, string name, SummaryTable.ELandaniaShuukeiType type, SummaryTable.ColumnKind kind, string[] categoryNames) {
            // A null Source makes dru return false and makes SummaryTable(SummaryBuilder) create a
            // new layout.
            Source = null;
            Type = type;
            Name = name;
            Kind = kind;
            CandidateItems.Clear();
            SelectedItems.Clear();
            PendingItems.Clear();
            RemovedItems.Clear();
            foreach (ItemSet.EKoumoku item in ItemSet.GetDefaultItems(extended, Type, false)) {
                ItemLabel label = new ItemLabel(item, false, categoryNames);
                SelectedItems.Add(label);
                PendingItems.ieu(label);
            }
            foreach (ItemSet.EKoumoku item in ItemSet.GetDefaultExcludedItems(extended, Type, false)) {
                ItemLabel label;
                if (PendingItems.ier(new ItemLabel(item, false, categoryNames), out label)) {
                    RemovedItems.Add(label);
                    PendingItems.Remove(label);
                }
            }
        }

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// 元の表から変わっていなければ真: 種類・名前・区分列・出力項目と並べ替え項目の順が同じ
        /// </summary>
        public bool dru() {
            // The builder counts as unchanged only when it came from a table and type, name and
            // kind all still match it.
            if (Source == null || Type != Source.TableType || Name != Source.Name || Kind != Source.Kind) {
                return false;
            }
            // A null array in the source counts as changed even when the builder's list is empty.
            if (Source.ItemSet.SelectedItems == null || Source.ItemSet.SelectedItems.Length != SelectedItems.Count) {
                return false;
            }
            // Order matters: the same items in a different order make the builder count as
            // changed.
            for (int i = 0; i < SelectedItems.Count; i++) {
                if (Source.ItemSet.SelectedItems[i] != SelectedItems[i].Item) {
                    return false;
                }
            }
            // The excluded items are compared the same way, by count and then position by
            // position.
            if (Source.ItemSet.ExcludedItems == null || Source.ItemSet.ExcludedItems.Length != RemovedItems.Count) {
                return false;
            }
            for (int i = 0; i < RemovedItems.Count; i++) {
                if (Source.ItemSet.ExcludedItems[i] != RemovedItems[i].Item) {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// シートのレイアウト
    /// </summary>
    public sealed partial class SheetLayout
    {
        /// <summary>
        /// Margins, sizes and counts are set by ResetDefaults in the constructor below.
        /// </summary>
        public int LeftMargin;
        public int RightMargin;
        public int TopMargin;
        public int BottomMargin;
        public int ColumnWidth;
        public int RowHeight;
        public int HeaderHeight;
        public int FooterHeight;
        public int ColumnCount;
        public int RowCount;
        public float Scale;
        /// <summary>
        /// Fixed at 10 entries for every layout.
        /// </summary>
        public int[] Offsets = new int[10];

        public SheetLayout() {
            ResetDefaults();
        }
    }

    /// <summary>
    /// 集計表の定義
    /// </summary>
    public sealed partial class SummaryTable
    {
        /// <summary>
        /// The constructors taking an index or a builder set TableType, Name and Kind; the
        /// no-argument constructor leaves them unset until LoadConfig fills them.
        /// </summary>
        public ELandaniaShuukeiType TableType;
        public string Name;
        public SheetLayout Layout;
        public ItemSet ItemSet;
        public ColumnKind Kind;

        public SummaryTable() {
            Layout = new SheetLayout();
            ItemSet = new ItemSet();
        }

        public SummaryTable(int index, bool secondary) {
            Layout = new SheetLayout();
            ItemSet = new ItemSet();
            ResetDefaults(index, secondary);
        }

        /// <summary>
        /// Builds a table from an edited builder, copying the selected and removed item lists into
        /// new arrays in the same order.
        /// </summary>
        public SummaryTable(SummaryBuilder builder) {
            if (builder.Source == null) {
                Layout = new SheetLayout();
            }
            else {
                // The source's SheetLayout object is shared by reference, so later changes to this
                // layout also change the source table's layout.
                Layout = builder.Source.Layout;
            }
            ItemSet = new ItemSet();
            ItemSet.SelectedItems = new ItemSet.EKoumoku[builder.SelectedItems.Count];
            for (int i = 0; i < builder.SelectedItems.Count; i++) {
                ItemSet.SelectedItems[i] = builder.SelectedItems[i].Item;
            }
            ItemSet.ExcludedItems = new ItemSet.EKoumoku[builder.RemovedItems.Count];
            for (int i = 0; i < builder.RemovedItems.Count; i++) {
                ItemSet.ExcludedItems[i] = builder.RemovedItems[i].Item;
            }
            TableType = builder.Type;
            Name = builder.Name;
            Kind = builder.Kind;
        }

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// Stored as ints 0, 1 and 2.
        /// </summary>
        public enum ELandaniaShuukeiType : int {
            e拾い表 = 0,
            e拾い集計表 = 1,
            e集計表 = 2,
        }
    }

    /// <summary>
    /// 項目と表示名
    /// </summary>
    public sealed class ItemLabel : IComparable<ItemLabel>
    {
        /// <summary>
        /// Equality, hashing and ordering use only Item, so two labels with the same item but
        /// different text count as the same.
        /// </summary>
        public ItemSet.EKoumoku Item;
        public string Label;

        public ItemLabel(ItemSet.EKoumoku item, bool alternative, string[] categoryNames) {
            Item = item;
            // eNon has no case, so its Label stays null.
            switch (Item) {
            case ItemSet.EKoumoku.eFileName:
                Label = StringResourceLoader.LookupString(-622416607);
                break;
            case ItemSet.EKoumoku.eLayerName:
                Label = StringResourceLoader.LookupString(-622416592);
                break;
            case ItemSet.EKoumoku.e識別番号:
                Label = StringResourceLoader.LookupString(-622460827);
                break;
            case ItemSet.EKoumoku.e工事項目:
                Label = StringResourceLoader.LookupString(-622451242);
                break;
            case ItemSet.EKoumoku.e区分1:
                // Each category item passes its 0-based level (e区分1 is 0) and two string ids to
                // CategoryLabel.
                Label = CategoryLabel(categoryNames, 0, -622416639, -622416626);
                break;
            case ItemSet.EKoumoku.e区分2:
                Label = CategoryLabel(categoryNames, 1, -622416611, -622416534);
                break;
            case ItemSet.EKoumoku.e区分3:
                Label = CategoryLabel(categoryNames, 2, -622416519, -622416570);
                break;
            case ItemSet.EKoumoku.e区分4:
                Label = CategoryLabel(categoryNames, 3, -622416555, -622416478);
                break;
            case ItemSet.EKoumoku.e区分5:
                Label = CategoryLabel(categoryNames, 4, -622416463, -622416450);
                break;
            case ItemSet.EKoumoku.e区分6:
                Label = CategoryLabel(categoryNames, 5, -622416499, -622416486);
                break;
            case ItemSet.EKoumoku.e区分7:
                Label = CategoryLabel(categoryNames, 6, -622416407, -622416394);
                break;
            case ItemSet.EKoumoku.e区分8:
                Label = CategoryLabel(categoryNames, 7, -622416443, -622416430);
                break;
            case ItemSet.EKoumoku.e区分9:
                Label = CategoryLabel(categoryNames, 8, -622416863, -622416850);
                break;
            case ItemSet.EKoumoku.e区分10:
                Label = CategoryLabel(categoryNames, 9, -622416835, -622416884);
                break;
            case ItemSet.EKoumoku.eSeq寸法:
                Label = StringResourceLoader.LookupString(-622416867);
                break;
            case ItemSet.EKoumoku.eBaisuu:
                Label = StringResourceLoader.LookupString(-622416786);
                break;
            case ItemSet.EKoumoku.e数量:
                // alternative chooses between two labels, and this applies only to the two
                // quantity items.
                Label = StringResourceLoader.LookupString(alternative ? -622416773 : -622459369);
                break;
            case ItemSet.EKoumoku.eファイル別数量:
                Label = StringResourceLoader.LookupString(alternative ? -622416828 : -622416805);
                break;
            }
        }

        // 区分名が与えられていればそれを含む表示名、なければ既定の表示名
        private static string CategoryLabel(string[] categoryNames, int index, int prefixId, int fallbackId) {
            // Uses the given name only when the array has an entry at this level: with 3 names,
            // e区分1 to e区分3 use them and e区分4 gets its fallback label.
            if (categoryNames != null && categoryNames.Length > index) {
                return StringResourceLoader.LookupString(prefixId) + categoryNames[index] + StringResourceLoader.LookupString(-622454533);
            }
            // Used for a null array or one that is too short.
            return StringResourceLoader.LookupString(fallbackId);
        }

        public override string ToString() {
            return Label;
        }

        public int CompareTo(ItemLabel other) {
            // Orders by enum value: eFileName (1) against e数量 (17) gives -16, so the file name
            // sorts first.
            return (int)Item - (int)other.Item;
        }

        public override bool Equals(object obj) {
            ItemLabel other = obj as ItemLabel;
            if (other == null) {
                return false;
            }
            // Consistent with GetHashCode below, so labels can be matched against each other in
            // lists and hashed collections by item alone.
            return Item == other.Item;
        }

        public override int GetHashCode() {
            return Item.GetHashCode();
        }
    }

    /// <summary>
    /// 文字列の表示設定
    /// </summary>
    public sealed partial class TextOptions
    {
        public string Text;
        public bool IsBold;
        public bool IsItalic;
        public decimal OffsetX;
        public decimal OffsetY;
        public decimal Width;
        public int Size;
    }

    /// <summary>
    /// 文字の書式
    /// </summary>
    public sealed partial class TextStyle
    {
        public string FontName;
        public int FontSize;
        public bool IsBold;
        public bool IsItalic;
        public Color ForeColor;
        public Color BackColor;
    }

    /// <summary>
    /// 集計表に出力する項目
    /// </summary>
    public sealed partial class ItemSet
    {
        /// <summary>
        /// Order is significant: SummaryBuilder.dru compares these arrays position by position.
        /// </summary>
        public EKoumoku[] SelectedItems;
        public EKoumoku[] ExcludedItems;

        /// <summary>
        /// Groups a list of items with an enabled flag, a table type and an order value.
        /// </summary>
        internal sealed class ItemGroup
        {
            public List<EKoumoku> Items;
            public bool IsEnabled;
            public SummaryTable.ELandaniaShuukeiType Type;
            public int Order;
        }

        /// <summary>
        /// The values are stored as ints; e区分1 to e区分10 are consecutive (5 to 14), which dsr uses
        /// to turn a category item into its level.
        /// </summary>
        public enum EKoumoku : int {
            eNon = 0,
            eFileName = 1,
            eLayerName = 2,
            e識別番号 = 3,
            e工事項目 = 4,
            e区分1 = 5,
            e区分2 = 6,
            e区分3 = 7,
            e区分4 = 8,
            e区分5 = 9,
            e区分6 = 10,
            e区分7 = 11,
            e区分8 = 12,
            e区分9 = 13,
            e区分10 = 14,
            eSeq寸法 = 15,
            eBaisuu = 16,
            e数量 = 17,
            eファイル別数量 = 18,
        }

        /// <summary>
        /// Prepares a table's shown items and sort keys for a report with categoryCount category
        /// levels: categories past that count are dropped from both lists, and keys whose column
        /// is not shown are dropped from the key list.
        /// </summary>
        public static void dsr(List<EKoumoku> selected, List<EKoumoku> keys, bool secondary, SummaryTable.ELandaniaShuukeiType type, int categoryCount)
        {
            // item minus e区分1 gives the 0-based level: with categoryCount 3, e区分4 (8 minus 5 is 3)
            // is removed and e区分3 (level 2) is kept.
            selected.RemoveAll(item => item >= EKoumoku.e区分1 && item <= EKoumoku.e区分10 && item - EKoumoku.e区分1 >= categoryCount);
            // This runs after the category pruning, so sort keys for categories that were just
            // removed are dropped as well.
            keys.RemoveAll(item => !selected.Contains(item));
        }
    }
}
