/*
 * Generates an RC4 keystream: SetKey copies the key and runs KeySchedule to permute the 256-byte
 * state, then each NextByte call advances the shared indices and swaps state entries to yield one
 * keystream byte.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// RC4 の鍵ストリームを生成します。
/// </summary>
sealed
partial class Rc4Cipher
{
    protected int indexI, indexJ;
    protected byte[] key;

    // state
    protected byte[] state = new byte[256];
}

partial class Rc4Cipher
{
    /// <returns>キー生成に成功した場合は true が返ります。</returns>
    public bool KeySchedule()
    {
        // Without a key the state and indices are left untouched; an empty key array would throw
        // DivideByZeroException in the modulo below.
        if (key == null) return false;
        indexI = 0;
        indexJ = 0;

        {
            var index = 0;
            for (index = 0; index < 256; index++)
            {
                state[index] = (byte)index;
            }
        }

        {
            var j = 0;
            for (var index = 0; index < 256; index++)
            {
                var k = state[index];
                // j accumulates modulo 256; for example, with key[0] = 5 the first pass swaps
                // state[0] and state[5].
                j += key[index % key.Length] + k;
                j &= 0xFF;
                state[index] = state[j];
                state[j] = (byte)k;
            }
        }
        return true;
    }

    /// <param name="key_in">キーの要素。</param>
    public void SetKey(byte[] key_in)
    {
        key = new byte[key_in.Length];
        key_in.CopyTo(key, 0);
        KeySchedule();
    }

    /// <returns>生成されたバイトが返ります。</returns>
    public byte NextByte()
    {
        // 鍵ストリームの次のバイトを生成します。
        indexI++;
        indexI &= 0xFF;
        var k1 = state[indexI];
        // Addition binds tighter than &, so this computes (indexJ + k1) mod 256.
        indexJ = indexJ + k1 & 0xFF;
        var k2 = state[indexJ];
        state[indexI] = k2;
        state[indexJ] = k1;
        var keyByte = state[(k1 + k2) & 0xFF];

        return keyByte;
    }
}
