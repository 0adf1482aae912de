using System.IO;
using System.IO.Compression;

internal sealed class GZipHelper
{
    /// <summary>
    /// Reads the inflated stream in 4096-byte chunks until Read returns 0, so output of any length
    /// is collected whole.
    /// </summary>
    public static byte[] Decompress(byte[] data)
    {
        byte[] buffer;
        using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
        {
            buffer = new byte[4096];
            using (MemoryStream output = new MemoryStream())
            {
                int read = 0;
                do
                {
                    read = zip.Read(buffer, 0, 4096);
                    if (read > 0)
                    {
                        output.Write(buffer, 0, read);
                    }
                }
                while (read > 0);
                return output.ToArray();
            }
        }
    }

    public static byte[] Compress(byte[] data)
    {
        byte[] result;
        using (MemoryStream output = new MemoryStream())
        {
            // leaveOpen is true so the MemoryStream outlives the GZipStream. Disposing the
            // GZipStream writes the gzip trailer, so ToArray must come after its using block.
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress, true))
            {
                zip.Write(data, 0, data.Length);
            }
            result = output.ToArray();
        }
        return result;
    }
}
