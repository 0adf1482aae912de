using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// The packed settings format that Project, StyleConfig and SheetSettings read and write through StreamCodec.
public class StreamCodecTests
{
	static byte[] Sample()
	{
		// Repeats (so LZW has codes to build) and every byte value (so no byte is special).
		var text = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("<settings value=\"設定\"/>", 400)));
		return text.Concat(Enumerable.Range(0, 256).Select(i => (byte)i)).ToArray();
	}

	[Theory]
	[InlineData(false, false, 252)]
	[InlineData(true, false, 253)]
	[InlineData(false, true, 254)]
	[InlineData(true, true, 255)]
	public void EachPackingReadsBackWhatWasWritten(bool encrypt, bool compress, byte kind)
	{
		var data = Sample();
		var packed = new MemoryStream();
		Assert.True(StreamCodec.EncryptStream(new MemoryStream(data), packed, "SIGN", encrypt, compress));

		var bytes = packed.ToArray();
		Assert.Equal("SIGN", Encoding.UTF8.GetString(bytes, 0, 4));
		Assert.Equal(kind, bytes[6]);
		if (encrypt)
		{
			// The payload must not stand in the file as plain text.
			Assert.DoesNotContain("<settings", Encoding.UTF8.GetString(bytes));
		}
		if (compress)
		{
			Assert.True(bytes.Length < data.Length / 2);
		}

		var output = new MemoryStream();
		Assert.True(StreamCodec.Decrypt(new MemoryStream(bytes), output, "SIGN"));
		Assert.Equal(data, output.ToArray());
	}

	[Fact]
	public void AFileSavedThroughAFileIsReadBack()
	{
		var path = Path.GetTempFileName();
		try
		{
			var data = Sample();
			Assert.True(StreamCodec.EncryptToFile(new MemoryStream(data), path, "SIGN", true, true));
			var output = new MemoryStream();
			Assert.True(StreamCodec.DecryptFile(path, output, "SIGN"));
			Assert.Equal(data, output.ToArray());
		}
		finally
		{
			File.Delete(path);
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DataWithoutTheSignatureIsReadAsBareLzw(bool headerBeyondTheData)
	{
		// Older files hold four signature bytes and LZW codes with no kind byte.
		var data = Sample();
		var codes = new MemoryStream();
		Assert.True(new LzwCodec().Compress(new MemoryStream(data), codes, null));
		var file = new MemoryStream();
		file.Write(Encoding.UTF8.GetBytes("OLD!"), 0, 4);
		if (headerBeyondTheData)
		{
			// The same codes, but the header declares 2^31 bytes (0xFFFF, then 32 bits): not a buffer size to take.
			file.Write(new byte[] { 0xFF, 0xFF, 0x80, 0, 0, 0 }, 0, 6);
			file.Write(codes.ToArray(), 2, (int)codes.Length - 2);
		}
		else
		{
			codes.WriteTo(file);
		}

		var output = new MemoryStream();
		Assert.True(StreamCodec.Decrypt(new MemoryStream(file.ToArray()), output, "SIGN"));
		Assert.Equal(data, output.ToArray());
	}

	[Fact]
	public void AnEmptyFileReadsAsEmptyData()
	{
		var output = new MemoryStream(new byte[] { 1, 2, 3 });
		Assert.True(StreamCodec.Decrypt(new MemoryStream(), output, "SIGN"));
		Assert.Equal(0, output.Length);
	}

	[Fact]
	public void Rc4KeyStreamDependsOnTheKeyAndRepeatsForTheSameKey()
	{
		byte[] Stream(byte[] key)
		{
			var cipher = new Rc4Cipher();
			cipher.SetKey(key);
			return Enumerable.Range(0, 64).Select(_ => cipher.NextByte()).ToArray();
		}

		Assert.Equal(Stream(new byte[] { 1, 2, 3, 4 }), Stream(new byte[] { 1, 2, 3, 4 }));
		Assert.NotEqual(Stream(new byte[] { 1, 2, 3, 4 }), Stream(new byte[] { 1, 2, 3, 5 }));
		// RC4's published test vector: key "Key", keystream starts EB 9F 77 81 B7 34 CA 72 A7 19.
		Assert.Equal(new byte[] { 0xEB, 0x9F, 0x77, 0x81, 0xB7, 0x34, 0xCA, 0x72, 0xA7, 0x19 },
			Stream(Encoding.ASCII.GetBytes("Key")).Take(10).ToArray());
	}
}
