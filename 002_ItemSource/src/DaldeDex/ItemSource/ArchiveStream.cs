/*
 * Every method forwards unchanged to one WSHA512 base member, and the class keeps no state of its
 * own. The names do not match the base calls: for example, Close calls Start and Append calls
 * CalcHash.
 */
using System.Windows.Forms;
using System.IO; // ファイル入出力
using System.ComponentModel; // バックグラウンド処理
using System.Diagnostics; // プロセス制御

namespace DaldeDex.ItemSource
{
    sealed class ArchiveStream : UNIT.CryptographyLib.WSHA512
    {
        public void Close()
        {
            Start();
        }

        public bool WriteBlock(byte[] in_data, int in_pos, int size)
        {
            return Exec(in_data, in_pos, size);
        }
        public bool WriteAt(byte[] in_data, int in_pos)
        {
            return Exec(in_data, in_pos);
        }
        public bool Append(byte[] in_data)
        {
            return CalcHash(in_data);
        }
        public byte[] GetBuffer()
        {
            return GetHash();
        }
    }
}
