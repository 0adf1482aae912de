/*
 * Writes the layout that ArchiveReader parses: a four-byte type tag, zero padding to ten bytes,
 * then entries appended one after another. Each add call writes a flag byte and a placeholder size
 * word, then the name and the StreamCodec output, and patches the size once the length is known.
 * The entry count at offset 6 is written only by Dispose, so an archive that is never disposed
 * reads back as having no entries.
 */
using System;
using System.IO;

// 特殊ファイル管理用
internal sealed class ArchiveWriter : IDisposable
{
	private FileStream stream;

	private int entryCount;

	public ArchiveWriter(string _file, string _typename)
	{
		File.Delete(_file);
		this.stream = new FileStream(_file, FileMode.Create, FileAccess.Write);
		this.entryCount = 0;
		this.stream.SetLength(0L);
		System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
		byte[] bytes = encoding.GetBytes(_typename);
		int num = (bytes.Length < 4) ? bytes.Length : 4;
		this.stream.Write(bytes, 0, num);
		// Pads the header to ten bytes: short tags are zero-filled, bytes 4 and 5 stay zero as the
		// reader requires, and bytes 6 to 9 reserve room for the count.
		for (int i = num; i < 10; i++)
		{
			this.stream.WriteByte(0);
		}
	}

	public void Dispose()
	{
		this.stream.Seek(6L, System.IO.SeekOrigin.Begin);
		this.WriteUInt32((uint)this.entryCount);
		this.stream.Dispose();
	}

	/// <summary>
	/// Writes big-endian: 258 becomes 00 00 01 02, the order ArchiveReader expects.
	/// </summary>
	private void WriteUInt32(uint b)
	{
		byte[] array = new byte[4];
		for (int i = 3; i >= 0; i--)
		{
			array[i] = (byte)(b & 255u);
			b >>= 8;
		}
		for (int j = 0; j < 4; j++)
		{
			this.stream.WriteByte(array[j]);
		}
	}

	public bool AddEntry(MemoryStream _ms, byte _type, bool _isEncrypt)
	{
		return this.AddStreamEntry(_ms, string.Empty, _type, _isEncrypt);
	}

	public bool AddFileEntry(string _path, string _fileName, byte _type, bool _isEncrypt)
	{
		bool result;
		using (FileStream fileStream = new FileStream(_path, FileMode.Open, FileAccess.Read))
		{
			result = this.AddStreamEntry(fileStream, _fileName, _type, _isEncrypt);
		}
		return result;
	}

	private bool AddStreamEntry(Stream _source, string _fileName, byte _type, bool _isEncrypt)
	{
		this.stream.WriteByte(_type);
		this.stream.WriteByte(0);
		this.stream.WriteByte(0);
		this.stream.WriteByte(0);
		this.stream.WriteByte(0);
		// position points just past the placeholder size word; the size stored later covers
		// everything after it: the name-length word, the name and the payload.
		long position = this.stream.Position;
		if (_isEncrypt)
		{
			this.WriteName(_fileName, _isEncrypt);
			bool flag = StreamCodec.Encrypt(_source, this.stream, _isEncrypt, true);
			long position2 = this.stream.Position;
			// The first attempt passes true as the last argument. If it fails, or the name plus
			// output is not smaller than the source, the entry is cut back to position and written
			// again with false.
			if (!flag || position2 - position >= _source.Length)
			{
				this.stream.SetLength(position);
				this.stream.Seek(0L, System.IO.SeekOrigin.End);
				this.WriteName(_fileName, _isEncrypt);
				if (!StreamCodec.Encrypt(_source, this.stream, _isEncrypt, false))
				{
					// Cutting five more bytes also removes the flag byte and placeholder, so a
					// failed entry leaves nothing behind and entryCount is unchanged.
					this.stream.SetLength(position - 5L);
					this.stream.Seek(0L, System.IO.SeekOrigin.End);
					return false;
				}
				position2 = this.stream.Position;
			}
		}
		else
		{
			this.WriteName(_fileName, _isEncrypt);
			if (!StreamCodec.Encrypt(_source, this.stream, _isEncrypt, false))
			{
				this.stream.SetLength(position - 5L);
				this.stream.Seek(0L, System.IO.SeekOrigin.End);
				return false;
			}
		}
		long num = this.stream.Position;
		// Seeks back to the placeholder to patch the size, then to the end so the next entry is
		// appended.
		this.stream.Seek(position - 4L, System.IO.SeekOrigin.Begin);
		this.WriteUInt32((uint)(num - position));
		this.stream.Seek(0L, System.IO.SeekOrigin.End);
		this.entryCount++;
		return true;
	}

	private void WriteName(string _name, bool _isEncrypt)
	{
		System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
		byte[] bytes = encoding.GetBytes(_name);
		// Caps the length below the top bit, which carries the masked-name flag.
		int num = (bytes.Length < 268435455) ? bytes.Length : 268435455;
		int num2 = num;
		uint b3 = _isEncrypt ? 2147483648u : 0u;
		this.WriteUInt32((uint)((uint)num2 | b3));
		if (num == 0)
		{
			return;
		}
		if (_isEncrypt)
		{
			// Masks with a fresh key stream for each name, which is how ArchiveReader unmasks it.
			Rc4Cipher cipher = ArchiveReader.CreateKeyStream();
			for (int i = 0; i < num; i++)
			{
				bytes[i] ^= cipher.NextByte();
			}
		}
		this.stream.Write(bytes, 0, num);
	}
}
