/*
 * Opens a packed file read-only and parses its whole entry table in the constructor, so later
 * calls only index into parallel arrays of flag, name, payload offset and payload length. The file
 * starts with a four-byte type tag, two zero bytes and a big-endian entry count. Each entry then
 * holds a flag byte, a big-endian size word, a name-length word, the name and the payload. Any
 * mismatch or short read leaves all arrays empty, so EntryCount returns zero. Payloads are read
 * later through StreamCodec from the stream, which stays open until Dispose.
 */
using System;

// 特殊ファイル管理用
internal sealed class ArchiveReader : IDisposable
{
	/// <summary>
	/// Stays open for the reader's lifetime because GetEntryStream and ExtractToFile seek in it on
	/// demand.
	/// </summary>
	private System.IO.Stream stream;
	/// <summary>
	/// Parallel arrays with one slot per entry; offsets are absolute file positions of each
	/// payload, just past its name.
	/// </summary>
	private int[] offsets;
	private int[] lengths;
	private byte[] flags;
	private string[] names;

	public ArchiveReader(string _file, string _typename)
	{
		this.stream = new System.IO.FileStream(_file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		this.stream.Seek(0L, System.IO.SeekOrigin.Begin);
		byte[] array = new byte[6];
		// Fewer than six bytes means there is no header; empty tables are kept instead of
		// throwing.
		if (this.stream.Read(array, 0, 6) != 6)
		{
			this.offsets = new int[0];
			this.lengths = new int[0];
			this.flags = new byte[0];
			this.names = new string[0];
			return;
		}
		System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
		string @string = encoding.GetString(array, 0, 4);
		// At most four characters of _typename are compared, so a longer type name still matches
		// on its first four; header bytes 4 and 5 must be zero.
		if (string.Compare(_typename, 0, @string, 0, ((_typename.Length >= 4) ? 4 : _typename.Length)) != 0 || array[4] != 0 || array[5] != 0)
		{
			this.offsets = new int[0];
			this.lengths = new int[0];
			this.flags = new byte[0];
			this.names = new string[0];
			return;
		}
		int num = 6;
		int num2 = 0;
		// The count is big-endian: bytes 00 00 00 03 give 3. A short read resets the count to
		// zero.
		for (int i = 0; i < 4; i++)
		{
			num2 <<= 8;
			int num3 = this.stream.ReadByte();
			if (num3 < 0)
			{
				num2 = 0;
				break;
			}
			num2 |= num3;
			num++;
		}
		// Each entry needs at least 9 bytes (flag, size word, name-length word), so a count that
		// cannot fit in the remaining length is rejected before any array is allocated. A count
		// with its top bit set reads as negative and is rejected too.
		if (num2 < 0 || (long)num2 * 9L > this.stream.Length - (long)num)
		{
			this.offsets = new int[0];
			this.lengths = new int[0];
			this.flags = new byte[0];
			this.names = new string[0];
			return;
		}
		this.offsets = new int[num2];
		this.lengths = new int[num2];
		this.flags = new byte[num2];
		this.names = new string[num2];
		for (int j = 0; j < num2; j++)
		{
			int num3 = this.stream.ReadByte();
			if (num3 < 0)
			{
				this.offsets = new int[0];
				this.lengths = new int[0];
				this.flags = new byte[0];
				this.names = new string[0];
				return;
			}
			this.flags[j] = (byte)num3;
			num++;
			// The ref argument is decremented during the read but then overwritten by the result,
			// so num4 ends up as the size word: 4 + name length + payload length.
			uint num4 = 4u;
			num4 = this.ReadUInt32(ref num, ref num4);
			// A set top bit rejects the entry; this also catches the uint.MaxValue that ReadUInt32
			// returns at end of stream.
			if ((num4 & 2147483648u) != 0u)
			{
				this.offsets = new int[0];
				this.lengths = new int[0];
				this.flags = new byte[0];
				this.names = new string[0];
				return;
			}
			// Reading the name-length word takes 4 off num4, leaving name plus payload;
			// uint.MaxValue here means the stream ended.
			uint num6 = this.ReadUInt32(ref num, ref num4);
			if (num6 == 4294967295u)
			{
				this.offsets = new int[0];
				this.lengths = new int[0];
				this.flags = new byte[0];
				this.names = new string[0];
				return;
			}
			// The top bit of the name-length word marks an XOR-masked name; the low 31 bits are
			// its byte count.
			bool flag = (num6 & 2147483648u) != 0u;
			num6 &= 2147483647u;
			if (num6 > num4)
			{
				this.offsets = new int[0];
				this.lengths = new int[0];
				this.flags = new byte[0];
				this.names = new string[0];
				return;
			}
			if (num6 == 0u)
			{
				this.names[j] = string.Empty;
			}
			else
			{
				byte[] array2 = new byte[num6];
				if (this.stream.Read(array2, 0, (int)num6) != (int)num6)
				{
					this.offsets = new int[0];
					this.lengths = new int[0];
					this.flags = new byte[0];
					this.names = new string[0];
					return;
				}
				if (flag)
				{
					// A new key stream is created for each name, so every name is unmasked from
					// the key stream's first byte, as ArchiveWriter.WriteName masks it.
					Rc4Cipher cipher = ArchiveReader.CreateKeyStream();
					for (int k = 0; k < array2.Length; k++)
					{
						array2[k] ^= cipher.NextByte();
					}
				}
				num += (int)num6;
				// Example: a 3-byte name with 10 payload bytes has size word 17; 17 - 4 = 13, then
				// 13 - 3 = 10 payload bytes, recorded at the position just past the name.
				num4 -= num6;
				this.names[j] = encoding.GetString(array2);
			}
			this.offsets[j] = num;
			this.lengths[j] = (int)num4;
			// Skips the payload so the next iteration starts at the following entry's flag byte.
			this.stream.Seek((long)((ulong)num4), System.IO.SeekOrigin.Current);
			num += (int)num4;
		}
	}

	public void Dispose()
	{
		this.stream.Dispose();
	}

	public int EntryCount()
	{
		return this.offsets.Length;
	}

	public byte GetFlag(int _index)
	{
		// Only the upper bound is checked. Out-of-range indexes give byte.MaxValue here, null from
		// GetName and GetEntryStream, and false from ExtractToFile.
		if (_index >= this.offsets.Length)
		{
			return byte.MaxValue;
		}
		return this.flags[_index];
	}

	public string GetName(int _index)
	{
		if (_index >= this.offsets.Length)
		{
			return null;
		}
		return this.names[_index];
	}

	public System.IO.MemoryStream GetEntryStream(int _index)
	{
		if (_index >= this.offsets.Length)
		{
			return null;
		}
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		// On failure the buffer is disposed and null is returned, so callers get either
		// StreamCodec's output or null.
		if (!StreamCodec.Extract(this.stream, memoryStream, this.offsets[_index], this.lengths[_index]))
		{
			memoryStream.Dispose();
			return null;
		}
		return memoryStream;
	}

	public bool ExtractToFile(int _index, string _path)
	{
		if (_index >= this.offsets.Length)
		{
			return false;
		}
		return StreamCodec.ExtractToFile(this.stream, _path, this.offsets[_index], this.lengths[_index]);
	}

	/// <summary>
	/// Reads a big-endian word, advancing _position and decrementing _remainFileSize once per byte
	/// read; at end of stream it returns uint.MaxValue.
	/// </summary>
	private uint ReadUInt32(ref int _position, ref uint _remainFileSize)
	{
		uint num = 0u;
		for (int i = 0; i < 4; i++)
		{
			num <<= 8;
			int num2 = this.stream.ReadByte();
			if (num2 < 0)
			{
				num = uint.MaxValue;
				break;
			}
			num |= (uint)num2;
			_position++;
			_remainFileSize -= 1u;
		}
		return num;
	}

	/// <summary>
	/// Builds a fresh key stream keyed by the SHA-1 hash of an encoded resource string.
	/// ArchiveWriter uses it as well, so both sides depend on the same encoding and string.
	/// </summary>
	internal static Rc4Cipher CreateKeyStream()
	{
		System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
		byte[] bytes = encoding.GetBytes(StringResourceLoader.LookupString(-622453656));
		byte[] array = new byte[bytes.Length];
		System.Array.Copy(bytes, 0, array, 0, bytes.Length);
		System.Security.Cryptography.SHA1 sHA = new System.Security.Cryptography.SHA1CryptoServiceProvider();
		byte[] bys = sHA.ComputeHash(array);
		Rc4Cipher cipher = new Rc4Cipher();
		cipher.SetKey(bys);
		return cipher;
	}
}
