/*
 * Encodes a stream with LZW into a bit stream written through BitCodec, passing the Rc4Cipher
 * along, and Decompress turns that bit stream back into bytes. Compress first writes the source
 * length: 16 bits, or 0xFFFF followed by 32 bits. It then writes variable-width codes that start
 * at 9 bits, where 257 signals one more bit and 258 signals a dictionary reset. Both directions
 * share the table and the width state that Reset sets up. Compress addresses the table by hash
 * through FindEntry, while Decompress indexes it by code number and rebuilds strings backwards
 * with BuildSequence.
 */
using System.IO;
using System.Collections.Generic;

sealed
partial class LzwCodec
{
    /// <summary>
    /// In Compress a slot is found by hashing, and Prefix holds the code given to the pair
    /// (Previous, Value), with -1 marking a free slot. In Decompress the slot index is the code
    /// itself, and Prefix is not read.
    /// </summary>
    struct TableEntry
    {
        public int Prefix, Previous;
        public byte Value;
    }

    /// <summary>
    /// nextCode is the next code to hand out and codeBits is the current code width. codeLimit is
    /// the largest code that width can hold, which is 511 at 9 bits.
    /// </summary>
    int nextCode, codeBits;
    uint codeLimit;

    List<byte> sequence;
    /// <summary>
    /// The table is larger than the 32768 codes reachable before a reset, so Decompress can index
    /// it directly by code.
    /// </summary>
    TableEntry[] table = new TableEntry[35023];
}

partial class LzwCodec
{
    /// <summary>
    /// LZW アルゴリズムにより、ストリームのバイナリ コードを圧縮。
    /// </summary>
    /// <param name="input">元データの格納されているストリーム。先頭から読み込み。</param>
    /// <param name="output">変換後データを格納するストリーム。</param>
    /// <param name="cipher">暗号化に使用するクラスインスタンス・暗号化しない場合は null。</param>
    /// <returns>処理が正しく行われた場合は true が返ります。</returns>
    public bool Compress(Stream input, Stream output, Rc4Cipher cipher)
    {
        var bit_writer = new BitCodec(output, false, cipher, -1);
        var length = (int)input.Length;

        // 空のデータの時は長さ 0 のみを書き込んで終了。
        if (length == 0)
        {
            // Empty input gets a zero length followed by the same 7 trailing zero bits, and no
            // codes.
            bit_writer.WriteBits(0x0000U, 16);
            bit_writer.WriteBits(0x0000U, 7);
            return true;
        }

        // LZW テーブルを初期化
        Reset();
        // Lengths of 65535 and above are written as the 0xFFFF marker plus a 32-bit length, and
        // Decompress checks them in the same order.
        if (length >= 65535)
        {
            bit_writer.WriteBits(0xFFFFU, 16);
            bit_writer.WriteBits((uint)length, 32);
        }
        else
        {
            bit_writer.WriteBits((uint)length, 16);
        }
        // ソースの読み込み位置を先頭に戻す
        input.Seek(0, SeekOrigin.Begin);

        // シーケンスの初期値を用意
        var chara = input.ReadByte();

        // 入力ソースで常にシーケンスを走査
        int c_cache;
        // chara holds the code of the longest string matched so far. Each new byte either extends
        // that match through the table or closes it.
        while ((c_cache = input.ReadByte()) >= 0)
        {
            // ハッシュ値の取得
            var hash = FindEntry(chara, (byte)c_cache);

            // ハッシュ値からデータの存在を判定
            if (table[hash].Prefix != -1)
            {
                // すでにシーケンスが保存されていた場合
                chara = table[hash].Prefix;
                continue;
            }

            /////////////////////////////////////////////////////////////////
            // 辞書に該当するシーケンスがなかった場合は辞書にデータを追加する。
            /////////////////////////////////////////////////////////////////

            // 保存しようとしていたシーケンスを出力。
            bit_writer.WriteBits((uint)chara, codeBits);

            // 元データをテーブルに登録
            table[hash].Prefix = nextCode++;
            table[hash].Previous = chara;
            table[hash].Value = (byte)c_cache;

            // シーケンス比較用の探索文字として値を切り替える
            chara = c_cache;

            // Once code 32767 has been handed out, 258 is emitted at the current width and the
            // table restarts. chara stays a single byte, which matches the decoder's first 9-bit
            // read after its own reset.
            if (nextCode > 0x7FFF)
            {
                // 容量がいっぱいになったとき：テーブルをリセット
                bit_writer.WriteBits(0x0102, codeBits);
                Reset();
                continue;
            }

            // 符号のビット数が足りない時、ビット数を 1 増やします。
            if (nextCode <= codeLimit) continue;
            // Example: once nextCode passes 511, 257 is emitted in 9 bits, codeBits becomes 10 and
            // codeLimit becomes 1023. Decompress widens its reads when it sees 257.
            bit_writer.WriteBits(0x0101, codeBits);
            ++codeBits;
            codeLimit <<= 1;
            codeLimit |= 1U;
        }

        bit_writer.WriteBits((uint)chara, codeBits);
        bit_writer.WriteBits(0x0000U, 7);
        return true;
    }

    /// <summary>
    /// LZW アルゴリズムを使用して
    /// ストリームに書き込まれているデータを展開する
    /// </summary>
    /// <param name="input">変換されたデータの格納されているストリーム。</param>
    /// <param name="output">元データを格納するストリーム。</param>
    /// <param name="cipher">暗号化に使用するクラスインスタンス・暗号化しない場合は null。</param>
    /// <param name="limit">読み込むデータの長さ。</param>
    /// <returns>処理が正しく行われた場合は true が返ります。</returns>
    public bool Decompress(Stream input, Stream output, Rc4Cipher cipher, int limit)
    {
        if (sequence == null)
        {
            sequence = new List<byte>(35023);
        }

        var bit_reader = new BitCodec(input, true, cipher, limit);

        // 16ビットの文字列の長さを求める。
        var length = bit_reader.ReadBits(sizeof(ushort) * 8);
        if (length == 0xFFFF)
        {
            // 65535 バイト以上の場合、32 ビットの文字列の長さを求める。
            length = bit_reader.ReadBits(sizeof(int) * 8);
        }

        output.SetLength(0L);

        // 長さ 0 は空のデータ、全ビット 1 は読み込みエラー
        if (length == 0x00000000U)
        {
            return true;
        }
        // A ReadBits result of 0xFFFFFFFF counts as failure here, and as end of input in the loops
        // below.
        if (length == 0xFFFFFFFF)
        {
            return false;
        }

        {
            var mw = output as MemoryStream;
            if (mw != null)
            {
                // 見出しの長さは確かめられないため、読み込むデータの長さを超えては確保しません。
                mw.Capacity = (int)System.Math.Min(length, (uint)limit);
            }
        }
        uint c_prev;
        uint c_in;
        int c_cache;
        // Each pass handles one dictionary generation, which ends either at 258 (reset, then loop)
        // or at the end of input.
        for (; ; )
        {
            Reset();

            // 最初の文字を読み込む
            c_prev = bit_reader.ReadBits(codeBits);
            if (c_prev == 0xFFFFFFFF) break;
            c_cache = (int)c_prev;

            // 最初の文字を書き込む
            output.WriteByte((byte)c_cache);

            // データの終わりまで・・・・・
            while ((c_in = bit_reader.ReadBits(codeBits)) != 0xFFFFFFFF)
            {
                // シーケンス マーカー 258 を発見した場合 ?
                if (c_in == 0x00000102) break;

                // シーケンス マーカー 257 を発見した場合 ?
                if (c_in == 0x00000101)
                {
                    // 符号のビット数を引き上げる
                    ++codeBits;
                    continue;
                }

                // ヒット文字列
                sequence.Clear();
                // A code not yet in the table can only be the one about to be added. Its string is
                // therefore the previous string plus its own first byte, and because sequence is
                // built back to front, that byte goes in first.
                if ((int)c_in >= nextCode)
                {
                    sequence.Add((byte)c_cache);
                    BuildSequence((int)c_prev);
                }
                else
                {
                    BuildSequence((int)c_in);
                }
                // The last element of sequence is the string's first byte. It is kept for the next
                // table entry and for the case above.
                var l = sequence.Count;
                c_cache = sequence[l - 1];
                while (l > 0)
                {
                    output.WriteByte(sequence[--l]);
                }

                // シーケンスを保存
                table[nextCode].Previous = (int)c_prev;
                table[nextCode].Value = (byte)c_cache;
                ++nextCode;

                // 直前の符号として保持する
                c_prev = c_in;
            }

            if (c_in == 0xFFFFFFFF) break;
        }
        return true;
    }
}

partial class LzwCodec
{
    void Reset()
    {
        // 辞書を初期値にもどす
        for (var i = 0; i < 35023; ++i)
        {
            table[i].Prefix = -1;
        }
        // Codes 0 to 255 stand for single bytes and 257 and 258 are markers, so new codes start at
        // 259.
        nextCode = 1 << 8 | 3;
        codeBits = 8 + 1;
        codeLimit = 0xFF << 1 | 1U;
    }

    /// <summary>ハッシュ値を生成する。</summary>
    uint FindEntry(int a, byte value)
    {
        // Example: value 0x41 with a = 0x61 gives 0x2080 ^ 0x61 = 8417, and key2 = 26606, so a
        // collision moves to 16834. Each probe adds the first hash modulo 35023, a prime, or steps
        // down by one when that hash was 0.
        var hash = (uint)value << 7 ^ (uint)a;
        hash &= 0x7FFF;

        // 第二キーの算出
        var key2 = 1U;
        if (hash != 0) key2 = 35023 - hash;

        for (; ; )
        {
            // ハッシュ値からデータの存在を判定
            if (table[hash].Prefix == -1) return hash;
            if (table[hash].Previous == a && table[hash].Value == value) return hash;
            if (hash >= key2) hash -= key2;
            else hash += 35023 - key2;
        }
    }

    /// <summary>シーケンスを生成する。</summary>
    void BuildSequence(int a)
    {
        // Codes above 255 are table entries. Walking Previous down to a byte yields the string
        // last byte first, and Decompress reverses it on output.
        for (; a > 255; a = table[a].Previous)
        {
            sequence.Add(table[a].Value);
        }
        sequence.Add((byte)a);
    }
}
