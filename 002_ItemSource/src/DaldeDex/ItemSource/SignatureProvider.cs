/*
 * Wraps the DES base, with each method passing its arguments unchanged to one base overload and
 * returning that overload's bool result. Sign, Hash, SignWithKey and Digest route to Exec
 * overloads, while VerifyWithKey and Unwrap route to KaisokuExec, so which base routine runs is
 * set by that mapping and not by these names.
 */
using System.Windows.Forms;

using System.IO; // ファイル入出力
using System.ComponentModel; // バックグラウンド処理
using System.Diagnostics; // プロセス制御

namespace DaldeDex.ItemSource
{
    ///--------------------------------------------------------------------
    /// <summary>
    /// 暗号化ライブラリー
    /// </summary>
    ///--------------------------------------------------------------------
    sealed class SignatureProvider : UNIT.CryptographyLib.DES
    {
        public bool Sign(byte[] byte_key, byte[] in_data, byte[] init_data, byte[] out_data)
        {
            return Exec(byte_key, in_data, init_data, out_data);
        }
        public bool Hash(byte[] out_data)
        {
            return Exec(out_data);
        }
        public bool SignWithKey(byte[] byte_key, byte[] in_data, string in_file, byte[] init_data, out byte[] out_data)
        {
            return Exec(byte_key, in_data, in_file, init_data, out out_data);
        }
        public bool Digest(byte[] in_data, out byte[] out_data)
        {
            return Exec(in_data, out out_data);
        }
        public bool VerifyWithKey(byte[] byte_key, byte[] in_data, string in_file, byte[] init_data, out byte[] out_data)
        {
            // This has the same parameters as SignWithKey but routes to KaisokuExec instead of
            // Exec.
            return KaisokuExec(byte_key, in_data, in_file, init_data, out out_data);
        }
        public bool Unwrap(byte[] in_data, out byte[] out_data)
        {
            return KaisokuExec(in_data, out out_data);
        }
    }
}
