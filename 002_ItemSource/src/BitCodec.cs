/*
 * Packs values bit by bit, most significant bit first, into bytes on a stream, or unpacks them,
 * optionally XORing each whole byte with the next Rc4Cipher keystream byte. The direction is fixed
 * at construction, so WriteBits does nothing on a reader, and ReadBits returns 0xffffffff on a
 * writer.
 */
using System.IO;

internal sealed class BitCodec
{
	public BitCodec(Stream s, bool decoding, Rc4Cipher cipher, int left = -1)
	{
		os = s;
		data = 0;
		mask = 0x80;
		reading = decoding;
		this.cipher = cipher;
		// A negative left becomes uint.MaxValue, effectively no limit; otherwise ReadBits fetches
		// at most left bytes.
		left_enc = (uint)(left < 0 ? -1 : left);
	}

	public void WriteBits(uint n, int bits)
	{
		if (reading)
			return;
		// Example: from a fresh state, WriteBits(5, 3) sets bits 0x80 and 0x20, leaving data 0xA0
		// and mask 0x10; a byte is written only once all eight positions are filled.
		for (uint bit = (uint)(1 << bits - 1); bit != 0; bit >>= 1)
		{
			if ((bit & n) != 0)
				data |= (byte)mask;
			mask >>= 1;
			if (mask == 0)
			{
				if (cipher == null)
					os.WriteByte((byte)data);
				else
					os.WriteByte((byte)(data ^ cipher.NextByte()));
				data = 0;
				mask = 0x80;
			}
		}
	}

	public uint ReadBits(int bits)
	{
		if (!reading || left_enc == 0)
			return 0xffffffff;
		uint mask = (uint)(1 << bits - 1);
		uint num = 0;
		for (; mask != 0; mask >>= 1)
		{
			if (this.mask == 0x80)
			{
				if (left_enc == 0)
					return 0xffffffff;
				left_enc--;
				int b = os.ReadByte();
				if (b < 0)
					return 0xffffffff;
				if (cipher == null)
					data = (byte)b;
				else
					data = (byte)(b ^ cipher.NextByte());
			}
			if ((this.mask & data) != 0)
				num |= mask;
			this.mask >>= 1;
			if (this.mask == 0)
				this.mask = 0x80;
		}
		return num;
	}


	private Stream os;
	private Rc4Cipher cipher;
	private bool reading;
	private byte mask;
	private byte data;
	private uint left_enc;
}
