// Stand-in for the QuickLZ library (not served): the two called methods, done with the framework's Deflate.
using System;
using System.IO;
using System.IO.Compression;

namespace QuickLZ
{
    /// <summary>
    /// Data written by compress: a 9-byte header (a flag byte, the whole length, the original
    /// length, both little-endian Int32) followed by the Deflate stream.
    /// </summary>
    public static class QuickLZ
    {
        private const int HeaderLength = 9;
        private const byte Flag = 0x4F;

        public static byte[] compress(byte[] source, int level)
        {
            MemoryStream output = new MemoryStream();
            output.Write(new byte[HeaderLength], 0, HeaderLength);
            using (DeflateStream deflate = new DeflateStream(output, level >= 3 ? CompressionLevel.Optimal : CompressionLevel.Fastest, true))
                deflate.Write(source, 0, source.Length);
            byte[] result = output.ToArray();
            result[0] = Flag;
            BitConverter.GetBytes(result.Length).CopyTo(result, 1);
            BitConverter.GetBytes(source.Length).CopyTo(result, 5);
            return result;
        }

        public static byte[] decompress(byte[] source)
        {
            if (source == null || source.Length < HeaderLength || source[0] != Flag || BitConverter.ToInt32(source, 1) != source.Length)
                throw new InvalidDataException("Not QuickLZ compressed data.");
            byte[] result = new byte[BitConverter.ToInt32(source, 5)];
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(source, HeaderLength, source.Length - HeaderLength), CompressionMode.Decompress))
            {
                int read = 0, n;
                while (read < result.Length && (n = deflate.Read(result, read, result.Length - read)) > 0)
                    read += n;
                if (read != result.Length)
                    throw new InvalidDataException("QuickLZ data is cut short.");
            }
            return result;
        }
    }
}
