/*
 * Compresses and decompresses byte streams with LZW, writing codes of variable width through a
 * BitStream. Compress writes a length header and then codes starting at 9 bits, which widen by one
 * bit after each in-band code 257. When code numbers pass 32767 it writes 258, and both sides
 * restart with an empty table. Decompress rebuilds the table one entry behind the encoder. Both
 * directions share the dictionary and the nextCode, codeBits and codeLimit counters, which Reset
 * restores, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class LzwCodec2
{
    public LzwCodec2()
    {
        // The table has 35023 slots, more than the 32768 code numbers the encoder reaches before
        // it resets. Compress uses it as a hash table of (prefix, byte) pairs; Decompress indexes
        // it directly by code.
        this.dictionary = new LzwCodec2.DictEntry[35023];
    }

    public bool Compress(Stream source, Stream destination)
    {
        BitStream bitStream = new BitStream(destination, false, -1);
        int num = (int)source.Length;
        bool result;
        // Empty input writes a zero length and seven zero bits; Decompress reads this as success
        // and writes nothing.
        if (num == 0)
        {
            bitStream.WriteBits(0U, 16);
            bitStream.WriteBits(0U, 7);
            result = true;
        }
        else
        {
            this.Reset();
            // A length of 65535 or more is escaped: 65535 goes in 16 bits, then the real length in
            // 32 bits.
            if (num >= 65535)
            {
                bitStream.WriteBits(65535U, 16);
                bitStream.WriteBits((uint)num, 32);
            }
            else
            {
                bitStream.WriteBits((uint)num, 16);
            }
            source.Seek(0L, SeekOrigin.Begin);
            int num2 = source.ReadByte();
            int num3;
            while ((num3 = source.ReadByte()) >= 0)
            {
                uint num4 = this.FindSlot(num2, (byte)num3);
                // If the pair is found, the current match grows. If not, the match's code is
                // written, the pair becomes code nextCode, and matching restarts from the new
                // byte. Example: for ABAB, the encoder writes 65 and adds AB as 259, writes 66 and
                // adds BA as 260, then finds AB, and the final flush writes 259.
                if (this.dictionary[num4].prefixCode != -1)
                {
                    num2 = this.dictionary[num4].prefixCode;
                }
                else
                {
                    this.dictionary[num4].prefixCode = this.nextCode++;
                    this.dictionary[num4].prefixIndex = num2;
                    this.dictionary[num4].suffixByte = (byte)num3;
                    bitStream.WriteBits((uint)num2, this.codeBits);
                    num2 = num3;
                    // Past 32767 the encoder writes 258 and clears its table. Code 512 needs ten
                    // bits, so when nextCode passes codeLimit (511) the encoder writes 257 at the
                    // old width, then widens and sets codeLimit to 1023.
                    if (this.nextCode > 32767)
                    {
                        bitStream.WriteBits(258U, this.codeBits);
                        this.Reset();
                    }
                    else if ((long)this.nextCode > (long)this.codeLimit)
                    {
                        bitStream.WriteBits(257U, this.codeBits);
                        this.codeBits++;
                        this.codeLimit <<= 1;
                        this.codeLimit |= 1U;
                    }
                }
            }
            bitStream.WriteBits((uint)num2, this.codeBits);
            bitStream.WriteBits(0U, 7);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Decoding stops when ReadBits returns 0xFFFFFFFF, not after the header's length. That length
    /// decides only the empty case and the preset capacity. The method returns false for any code
    /// Compress never produces.
    /// </summary>
    public bool Decompress(Stream source, Stream destination, int limit)
    {
        if (this.expansionBuffer == null)
        {
            this.expansionBuffer = new List<byte>(35023);
        }
        BitStream bitStream = new BitStream(source, true, limit);
        uint num = bitStream.ReadBits(16);
        if (num == 65535U)
        {
            num = bitStream.ReadBits(32);
        }
        destination.SetLength(0L);
        bool result;
        if (num == 0U)
        {
            result = true;
        }
        else if (num == 4294967295U)
        {
            result = false;
        }
        else
        {
            MemoryStream memoryStream = destination as MemoryStream;
            // Capacity is the smaller of the declared length and the bytes left in the source,
            // capped at int.MaxValue, so a large declared length alone cannot force a large
            // allocation.
            if (memoryStream != null && source.CanSeek)
            {
                long available = Math.Max(0L, source.Length - source.Position);
                memoryStream.Capacity = (int)Math.Min((long)num, Math.Min(available, (long)int.MaxValue));
            }
            uint num2;
            int prchCh;
            uint num3;
            do
            {
                // Each outer pass starts a block, either at the beginning or after a 258: the
                // table is reset, and the first code must be a literal from 0 to 255.
                this.Reset();
                num2 = bitStream.ReadBits(this.codeBits);
                if (num2 == 4294967295U)
                {
                    break;
                }
                if (num2 > 255U)
                {
                    return false;
                }
                prchCh = (int)num2;
                destination.WriteByte((byte)prchCh);
                while ((num3 = bitStream.ReadBits(this.codeBits)) != 4294967295U)
                {
                    if (num3 == 258U)
                    {
                        break;
                    }
                    if (num3 == 257U)
                    {
                        if (this.codeBits >= 16)
                        {
                            return false;
                        }
                        this.codeBits++;
                    }
                    else
                    {
                        // Compress never writes 256. A code above nextCode cannot exist yet, and a
                        // full table has no room for another entry, so each of these cases returns
                        // false.
                        if (num3 == 256U || (long)num3 > (long)this.nextCode || this.nextCode >= this.dictionary.Length)
                        {
                            return false;
                        }
                        this.expansionBuffer.Clear();
                        // A code equal to nextCode is the entry the encoder has just added and the
                        // decoder has not. Its string is the previous string plus that string's
                        // first byte, which prchCh holds. The buffer holds bytes last to first, so
                        // it is written in reverse, and its final element is the output's first
                        // byte.
                        if ((int)num3 >= this.nextCode)
                        {
                            this.expansionBuffer.Add((byte)prchCh);
                            this.ExpandCode((int)num2);
                        }
                        else
                        {
                            this.ExpandCode((int)num3);
                        }
                        int num4 = this.expansionBuffer.Count;
                        prchCh = (int)this.expansionBuffer[num4 - 1];
                        while (num4 > 0)
                        {
                            destination.WriteByte(this.expansionBuffer[--num4]);
                        }
                        // The new entry is the previous code plus the first byte of the current
                        // output.
                        this.dictionary[this.nextCode].prefixIndex = (int)num2;
                        this.dictionary[this.nextCode].suffixByte = (byte)prchCh;
                        this.nextCode++;
                        num2 = num3;
                    }
                }
            }
            while (num3 != 4294967295U);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Only prefixCode is cleared, because the decoder reads only entries below nextCode that were
    /// written since the last reset.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < 35023; i++)
        {
            this.dictionary[i].prefixCode = -1;
        }
        this.nextCode = 259;
        this.codeBits = 9;
        this.codeLimit = 511U;
    }

    /// <summary>
    /// Hashes the pair into the range 0 to 32767, then probes backward with a step of 35023 minus
    /// the hash (1 when the hash is 0), wrapping around the table. It returns the first slot that
    /// is free or holds the same pair. Example: prefix 65 and suffix 66 hash to 8448 ^ 65 = 8513,
    /// the step is 26510, and the next probe is 17026.
    /// </summary>
    private uint FindSlot(int prefix, byte suffix)
    {
        uint num = (uint)suffix << 7 ^ (uint)prefix;
        num &= 32767U;
        uint num2 = 1U;
        if (num != 0U)
        {
            num2 = 35023U - num;
        }
        for (;;)
        {
            if (this.dictionary[num].prefixCode == -1)
            {
                return num;
            }
            if (this.dictionary[num].prefixIndex == prefix && this.dictionary[num].suffixByte == suffix)
            {
                return num;
            }
            if (num >= num2)
            {
                num -= num2;
            }
            else
            {
                num += 35023U - num2;
            }
        }
    }

    /// <summary>
    /// Follows prefix links down to a literal, appending each suffix byte, so the buffer ends up
    /// holding the string's bytes in reverse order.
    /// </summary>
    private void ExpandCode(int code)
    {
        while (code > 255)
        {
            this.expansionBuffer.Add(this.dictionary[code].suffixByte);
            code = this.dictionary[code].prefixIndex;
        }
        this.expansionBuffer.Add((byte)code);
    }

    private int nextCode;

    private int codeBits;

    private uint codeLimit;

    private List<byte> expansionBuffer;

    private LzwCodec2.DictEntry[] dictionary;

    /// <summary>
    /// In the encoder, prefixCode is the code assigned to the pair, and -1 marks a free slot. Both
    /// directions use prefixIndex and suffixByte.
    /// </summary>
    private struct DictEntry
    {
        public int prefixCode;

        public int prefixIndex;

        public byte suffixByte;
    }
}
