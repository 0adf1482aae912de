/*
 * Each call is forwarded unchanged to the WDES224 base, and the class holds no state itself. The
 * key passed to Write goes to SetKey, and IsReady returns the result of Start.
 */
using System.Windows.Forms;
using System.IO; // ファイル入出力
using System.ComponentModel; // バックグラウンド処理
using System.Diagnostics; // プロセス制御


namespace DaldeDex.ItemSource
{
    sealed class ArchiveWriter2 : UNIT.CryptographyLib.WDES224
    {
        public void Write(byte[] byte_key)
        {
            SetKey(byte_key);
        }

        public bool IsReady()
        {
            return Start();
        }

        public bool Transform(byte[] in_data, int in_pos, byte[] out_data, int out_pos, int size)
        {
            return Exec(in_data, in_pos, out_data, out_pos, size);
        }

        /// <summary>
        /// The out value comes straight from the base Exec overload and is not inspected here.
        /// </summary>
        public bool Encrypt(byte[] in_data, byte[] out_data, out byte[] ret)
        {
            return Exec(in_data, out_data, out ret);
        }

        /// <summary>
        /// ret_hash is filled only by the base Exec overload that takes a file name string.
        /// </summary>
        public bool EncryptWithKey(byte[] in_data, string in_file, byte[] out_data, out byte[] ret_hash)
        {
            return Exec(in_data, in_file, out_data, out ret_hash);
        }
    }
}
