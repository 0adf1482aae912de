using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// ストリームを LZW 圧縮と RC4 暗号により符号化し、また元のデータに復元します。
/// </summary>
static class StreamCodec
{
	/// <summary>
	/// 鍵の種を指定して、暗号化に使用する RC4 のインスタンスを作成する。
	/// </summary>
	/// <param name="seed">鍵の種 (先頭の 4 バイトが使われる)。</param>
	/// <returns>鍵を設定した RC4 のインスタンス。</returns>
	static Rc4Cipher CreateCipher(byte[] seed)
	{
		// 種と固定の文字列を連結したデータのハッシュ値を計算します。
		var an_enc = Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
		// The RC4 key is the 20-byte SHA-1 of the 4 seed bytes followed by this fixed string. The
		// same seed always gives the same keystream, and a seed shorter than 4 bytes throws.
		var hash_in = an_enc.GetBytes(StringResourceLoader.LookupString(-622420870));
		var pass_in = new byte[4 + hash_in.Length];
		Array.Copy(seed, pass_in, 4);
		Array.Copy(hash_in, 0, pass_in, 4, hash_in.Length);

		// SHA1 は mscorlib.dll に含まれる実装を利用します。
		var sha1 = new SHA1CryptoServiceProvider();
		var hash_out = sha1.ComputeHash(pass_in);

		// RC4 暗号器に渡す鍵が得られました。
		var password = new Rc4Cipher();
		password.SetKey(hash_out);
		return password;
	}

	/// <summary>
	/// ファイルに格納された符号化データを復元。
	/// </summary>
	/// <param name="path_out">符号化データのファイルパス。</param>
	/// <param name="output">復元したデータの書き込みストリーム。</param>
	/// <param name="options">データ先頭の識別文字列。</param>
	/// <returns>成功したら true。</returns>
	public static bool DecryptFile(string path_out, Stream output, string options)
	{
		using (var download = new FileStream(path_out, FileMode.Open, FileAccess.Read))
		{
			return Decode(download, output, options, 0, -1);
		}
	}

	/// <summary>
	/// ストリームに格納された符号化データを復元。
	/// </summary>
	/// <param name="input">符号化データの読み込みストリーム。</param>
	/// <param name="output">復元したデータの書き込みストリーム。</param>
	/// <param name="options">データ先頭の識別文字列。</param>
	/// <returns>成功したら true。</returns>
	public static bool Decrypt(Stream input, Stream output, string options)
	{
		// ストリーム先頭から最後までを復元します。
		return Decode(input, output, options, 0, -1);
	}

	/// <summary>
	/// ストリームの指定位置に格納された符号化データを復元し、ファイルに書き込む。
	/// </summary>
	/// <param name="input">符号化データの読み込みストリーム。</param>
	/// <param name="path_out">復元したデータを書き込むファイルパス。</param>
	/// <param name="offset">符号化データの格納されている位置。</param>
	/// <param name="length">符号化データの長さ。負の値ならストリームの長さ。</param>
	/// <returns>成功したら true。</returns>
	public static bool ExtractToFile(Stream input, string path_out, int offset, int length)
	{
		File.Delete(path_out);
		using (var download = new FileStream(path_out, FileMode.Create, FileAccess.Write))
		{
			// With empty options the signature comparison always matches.
			return Decode(input, download, string.Empty, offset, length);
		}
	}

	/// <summary>
	/// ストリームの指定位置に格納された符号化データを復元。
	/// </summary>
	/// <param name="input">符号化データの読み込みストリーム。</param>
	/// <param name="output">復元したデータの書き込みストリーム。</param>
	/// <param name="offset">符号化データの格納されている位置。</param>
	/// <param name="length">符号化データの長さ。負の値ならストリームの長さ。</param>
	/// <returns>成功したら true。</returns>
	public static bool Extract(Stream input, Stream output, int offset, int length)
	{
		return Decode(input, output, string.Empty, offset, length);
	}

	/// <summary>
	/// 符号化データを読み込み、形式に従って元のデータを復元。
	/// </summary>
	/// <param name="input">符号化データの読み込みストリーム。</param>
	/// <param name="output">復元したデータの書き込みストリーム。</param>
	/// <param name="options">データ先頭の識別文字列。</param>
	/// <param name="offset">符号化データの格納されている位置。</param>
	/// <param name="length">符号化データの長さ。負の値ならストリームの長さ。</param>
	/// <returns>成功したら true。</returns>
	static bool Decode(Stream input, Stream output, string options, int offset, int length)
	{
		if (length < 0)
		{
			// A negative length means the whole stream length.
			length = (int)input.Length;
		}
		input.Seek(offset, SeekOrigin.Begin);

		// 先頭からの場合は、識別文字列 (4 バイト)、予備 (2 バイト)、形式 (1 バイト) のヘッダーを読み込みます。
		var header = new byte[7];
		var signature = string.Empty;
		if (offset == 0)
		{
			// header starts zeroed, so a stream of up to 4 bytes leaves header[4] and header[5] at
			// 0 and counts as empty.
			if (input.Read(header, 0, 7) != 7)
			{
				// ヘッダーに満たない場合は、空のデータとして扱います。
				if (header[4] == 0 && header[5] == 0)
				{
					output.SetLength(0L);
					return true;
				}
				return false;
			}
			var encoding = Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
			signature = encoding.GetString(header, 0, 4);
		}

		bool result;
		// At offset 0, the data is read as a 4-byte signature followed directly by LZW codes in
		// three cases: the signature differs in its first min(options length, 4) characters, a
		// reserved byte is set, or the format byte is outside 252-255.
		if (offset == 0 && (string.Compare(options, 0, signature, 0, options.Length < 4 ? options.Length : 4) != 0
			|| header[4] != 0 || header[5] != 0
			|| (header[6] != 252 && header[6] != 253 && header[6] != 254 && header[6] != 255)))
		{
			// 形式を持たないデータは、識別文字列に続く LZW 圧縮データとして読みます。
			var lzw = new LzwCodec();
			input.Seek(offset + 4, SeekOrigin.Begin);
			length -= 4;
			result = lzw.Decompress(input, output, null, length);
		}
		else
		{
			if (offset == 0)
			{
				// length counts from offset, so the 7 header bytes are taken off.
				length -= 7;
			}
			else
			{
				// 途中の位置からの場合は、形式の 1 バイトのみを読み込みます。
				if (input.Read(header, 6, 1) != 1)
				{
					return false;
				}
				--length;
			}

			if (header[6] == 252)
			{
				// 252 は圧縮なし、暗号なし。
				output.SetLength(0L);
				var buffer = output as MemoryStream;
				if (buffer != null)
				{
					buffer.Capacity = length;
				}
				var count = 0;
				int c;
				// Copying stops at length or at the end of the stream. A short stream still counts
				// as success.
				while (count < length && (c = input.ReadByte()) >= 0)
				{
					output.WriteByte((byte)c);
					++count;
				}
				result = true;
			}
			else if (header[6] == 253)
			{
				// 253 は RC4 による暗号のみ。
				var crypt = new byte[4];
				// The 4-byte key seed is stored in clear before the data.
				if (length < 4 || input.Read(crypt, 0, 4) != 4)
				{
					return false;
				}
				length -= 4;
				var buffer = output as MemoryStream;
				if (buffer != null)
				{
					buffer.Capacity = length;
				}
				var km = CreateCipher(crypt);
				output.SetLength(0L);
				var count = 0;
				int c;
				while (count < length && (c = input.ReadByte()) >= 0)
				{
					output.WriteByte((byte)(c ^ km.NextByte()));
					++count;
				}
				result = true;
			}
			else if (header[6] == 254)
			{
				// 254 は LZW 圧縮のみ。
				var lzw = new LzwCodec();
				result = lzw.Decompress(input, output, null, length);
			}
			else if (header[6] == 255)
			{
				// 255 は LZW 圧縮と RC4 による暗号。
				var crypt = new byte[4];
				if (length < 4 || input.Read(crypt, 0, 4) != 4)
				{
					return false;
				}
				length -= 4;
				var lzw = new LzwCodec();
				// length now excludes the seed, so the bit reader is limited to the compressed
				// bytes.
				result = lzw.Decompress(input, output, CreateCipher(crypt), length);
			}
			else
			{
				result = false;
			}
		}

		if (!result)
		{
			return false;
		}
		// The output is rewound so callers read the result from the start.
		output.Seek(0L, SeekOrigin.Begin);
		return true;
	}

	/// <summary>
	/// ファイルのデータを符号化し、ヘッダーなしで書き込む。
	/// </summary>
	/// <param name="path_out">元データのファイルパス。</param>
	/// <param name="output">符号化データの書き込みストリーム。</param>
	/// <param name="encrypt">RC4 で暗号化する場合は true。</param>
	/// <param name="compress">LZW で圧縮する場合は true。</param>
	/// <returns>成功したら true。</returns>
	public static bool EncryptFile(string path_out, Stream output, bool encrypt, bool compress)
	{
		using (var download = new FileStream(path_out, FileMode.Open, FileAccess.Read))
		{
			return Encode(download, output, string.Empty, encrypt, compress, false);
		}
	}

	/// <summary>
	/// ストリームのデータを符号化し、ヘッダーなしで書き込む。
	/// </summary>
	/// <param name="input">元データの読み込みストリーム。</param>
	/// <param name="output">符号化データの書き込みストリーム。</param>
	/// <param name="encrypt">RC4 で暗号化する場合は true。</param>
	/// <param name="compress">LZW で圧縮する場合は true。</param>
	/// <returns>成功したら true。</returns>
	public static bool Encrypt(Stream input, Stream output, bool encrypt, bool compress)
	{
		return Encode(input, output, string.Empty, encrypt, compress, false);
	}

	/// <summary>
	/// ストリームのデータを符号化し、ヘッダー付きでファイルに書き込む。
	/// </summary>
	/// <param name="input">元データの読み込みストリーム。</param>
	/// <param name="path_out">符号化データを書き込むファイルパス。</param>
	/// <param name="options">ヘッダーに格納する識別文字列。</param>
	/// <param name="encrypt">RC4 で暗号化する場合は true。</param>
	/// <param name="compress">LZW で圧縮する場合は true。</param>
	/// <returns>成功したら true。</returns>
	public static bool EncryptToFile(Stream input, string path_out, string options, bool encrypt, bool compress)
	{
		File.Delete(path_out);
		using (var download = new FileStream(path_out, FileMode.Create, FileAccess.Write))
		{
			return Encode(input, download, options, encrypt, compress, true);
		}
	}

	/// <summary>
	/// ストリームのデータを符号化し、ヘッダー付きで書き込む。
	/// </summary>
	/// <param name="input">元データの読み込みストリーム。</param>
	/// <param name="output">符号化データの書き込みストリーム。</param>
	/// <param name="options">ヘッダーに格納する識別文字列。</param>
	/// <param name="encrypt">RC4 で暗号化する場合は true。</param>
	/// <param name="compress">LZW で圧縮する場合は true。</param>
	/// <returns>成功したら true。</returns>
	public static bool EncryptStream(Stream input, Stream output, string options, bool encrypt, bool compress)
	{
		return Encode(input, output, options, encrypt, compress, true);
	}

	/// <summary>
	/// ストリームのデータを、LZW 圧縮または RC4 暗号により符号化。
	/// </summary>
	/// <param name="input">元データの読み込みストリーム。</param>
	/// <param name="wr">符号化データの書き込みストリーム。</param>
	/// <param name="options">ヘッダーに格納する識別文字列。</param>
	/// <param name="encrypt">RC4 で暗号化する場合は true。</param>
	/// <param name="compress">LZW で圧縮する場合は true。</param>
	/// <param name="overwrite">書き込みストリームを空にしてヘッダーを書き込む場合は true。</param>
	/// <returns>成功したら true。</returns>
	static bool Encode(Stream input, Stream wr, string options, bool encrypt, bool compress, bool overwrite)
	{
		var temp = wr as MemoryStream;

		// 識別文字列 (4 バイト) と予備 (2 バイト) のヘッダーを書き込みます。
		if (overwrite)
		{
			// overwrite empties wr and writes the 6-byte signature block. Without it, the output
			// starts with the format byte.
			wr.SetLength(0L);
			if (temp != null)
			{
				// ヘッダーの分を含めて、バッファの容量を確保しておきます。
				temp.Capacity = (int)input.Length + 7;
			}

			// 識別文字列は最大 4 バイトで、残りは 0 で埋めます。
			var encoding = Encoding.GetEncoding(StringResourceLoader.LookupString(-622453736));
			var options_bin = encoding.GetBytes(options);
			// The signature is cut to 4 bytes and zero-padded to 6. A 2-byte encoded name gives
			// the two name bytes, then 0, 0, 0, 0.
			var options_len = options_bin.Length < 4 ? options_bin.Length : 4;
			wr.Write(options_bin, 0, options_len);
			for (var i = options_len; i < 6; ++i)
			{
				wr.WriteByte(0);
			}
		}

		// 指定に従って、LZW で圧縮するか、RC4 で暗号化するか、そのまま格納するかを選びます。
		if (compress)
		{
			var encryp = new LzwCodec();
			if (encrypt)
			{
				// 255 は LZW 圧縮と RC4 暗号。4 バイトの鍵の種も格納する。
				wr.WriteByte(255);

				var crypt = new byte[4];
				using (var gen_rand = new RNGCryptoServiceProvider())
				{
					// A fresh random seed is made per call. It is written in clear so Decode can
					// rebuild the same cipher.
					gen_rand.GetBytes(crypt);
				}

				wr.Write(crypt, 0, 4);
				return encryp.Compress(input, wr, CreateCipher(crypt));
			}

			// LZW 圧縮のみであれば、254 とします。
			wr.WriteByte(254);
			// Compress seeks the input itself and takes its length from input.Length.
			return encryp.Compress(input, wr, null);
		}

		// 圧縮しない場合は、読み込みストリームを先頭から読みます。
		input.Seek(0L, SeekOrigin.Begin);

		// 253 は RC4 で暗号化、252 はそのまま格納。
		if (encrypt)
		{
			wr.WriteByte(253);

			{
				var crypt = new byte[4];
				using (var gen_rand = new RNGCryptoServiceProvider())
				{
					gen_rand.GetBytes(crypt);
				}

				// 読み込みも書き込みも 1 バイトずつ行います。
				wr.Write(crypt, 0, 4);
				var km = CreateCipher(crypt);

				// 圧縮は行わず、暗号化したものを書き込みます。
				for (var i = 0; ; ++i)
				{
					var c = input.ReadByte();
					if (c < 0) break;
					wr.WriteByte((byte)(c ^ km.NextByte()));
				}
			}
		}
		else
		{
			wr.WriteByte(252);

			// 圧縮も暗号化もせず、そのまま書き込みます。
			for (var i = 0; ; ++i)
			{
				var c = input.ReadByte();
				if (c < 0) break;
				wr.WriteByte((byte)c);
			}
		}

		return true;
	}
}
