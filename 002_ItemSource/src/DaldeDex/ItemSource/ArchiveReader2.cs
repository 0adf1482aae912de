/*
 * Each public method forwards its arguments unchanged to one WSHA256 base member and returns that
 * member's result, so all behaviour, state and any required call order come from the base.
 */
using System.Windows.Forms;
using System.IO; // ファイル入出力
using System.ComponentModel; // バックグラウンド処理
using System.Diagnostics; // プロセス制御


namespace DaldeDex.ItemSource
{
    sealed class ArchiveReader2 : UNIT.CryptographyLib.WSHA256
    {
        public void Reset()
        {
            Start();
        }

        public byte[] Compress(byte[] in_data)
        {
            // Despite its name, this returns whatever CalcHash produces for in_data, and no
            // compression happens here.
            return CalcHash(in_data);
        }

        public bool ReadBlock(byte[] in_data, int in_pos, int size)
        {
            return Exec(in_data, in_pos, size);
        }
        public bool ReadAt(byte[] in_data, int in_pos)
        {
            return Exec(in_data, in_pos);
        }

        public bool Decompress(byte[] byte_key)
        {
            // The key goes to CalcHmac, and GetData returns GetHashHMAC.
            return CalcHmac(byte_key);
        }
        // HMACの計算ハッシュを取得
        public byte[] GetData()
        {
            return GetHashHMAC();
        }
    }
}
