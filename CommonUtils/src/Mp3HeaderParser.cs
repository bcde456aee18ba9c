/*
 * Looks for the first MPEG audio frame sync in a file and, when Mp3Header.Check accepts the four
 * bytes found, builds an Mp3Header from them. Parse returns false only when the file is missing or
 * cannot be opened. Otherwise it returns true even when header stays null, so callers must test
 * header as well.
 */
using System.IO;

namespace CommonUtils
{
    public class Mp3HeaderParser
    {
        public static bool Parse(string fileName, out Mp3Header header)
        {
            header = null;
            if (!File.Exists(fileName))
                return false;
            // GetStream returns null instead of throwing when opening fails.
            using (FileStream fileStream = GetStream(fileName))
            {
                if (fileStream == null)
                    return false;
                uint rawHeader = GetFirstHeader(fileStream);
                // A raw value of 0 means the scan found no sync.
                if ((rawHeader != 0) && (Mp3Header.Check(rawHeader)))
                    header = new Mp3Header(rawHeader);
                fileStream.Close();
            }
            return true;
        }

        private static FileStream GetStream(string fileName)
        {
            try
            {
                return new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return null;
            }                         
        }

        private static uint GetFirstHeader(FileStream stream)
        {
            BinaryReader reader = null;
            uint result = 0;
            try
            {
                // The file is scanned byte by byte for 0xFF followed by a byte whose top three
                // bits are set. This is the 11-bit frame sync pattern of MPEG audio.
                reader = new BinaryReader(stream);
                long i = reader.BaseStream.Length;
                while (reader.BaseStream.Position < i)
                {
                    byte first = reader.ReadByte();
                    // At least three more bytes must remain, so a full four-byte header can be
                    // read.
                    if (first == 0xff && reader.BaseStream.Position + 3 <= i)
                    {
                        byte second = reader.ReadByte();
                        if ((second & 0xE0) == 0xE0)
                        {
                            byte third = reader.ReadByte();
                            byte fourth = reader.ReadByte();
                            // The bytes are packed most significant first: for example FF FB 90 64
                            // gives 0xFFFB9064.
                            result = (uint)((first << 24) + (second << 16) + (third << 8) + fourth);
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return result;
        }
    }
}
