/*
 * Computes a 32-bit hash of a bitmap from a diagonal sample of its pixels rather than all of them.
 * Setting Bitmap, directly or through the constructor, locks the pixel data read-only and picks a
 * byte-copy routine by bytes per pixel. One pixel per step is then copied into a buffer held in
 * the shared container c. That buffer is hashed with a SHA-1 instance shared by all instances and
 * folded to an int, which is cached and returned by GetHashCode.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography;

namespace CommonUtils
{
    public class FastImageHash
    {
        #region Object variables

        Bitmap m_bitmap = null;
        /// <summary>
        /// Cached result; 0 means not yet computed or no bitmap, so GetHashCode recomputes whenever
        /// it is 0.
        /// </summary>
        int hash = 0;
        /// <summary>
        /// Scratch state read and advanced by the CopyBytes methods while GetHash runs.
        /// </summary>
        GetHashContainer c;

        #endregion

        #region Properties


        public Bitmap Bitmap
        {
            get 
            {
                return m_bitmap;
            }
            set 
            {
                // Reference comparison: assigning the same Bitmap object again skips rehashing
                // even if its pixels changed.
                bool changed = m_bitmap != value;
                m_bitmap = value;

                if (m_bitmap != null)
                {
                    if (changed == true)
                    {
                        hash = GetHash();
                    }
                }
                else
                {
                    hash = 0;
                }
            }
        }

        #endregion

        #region Constructor

        public FastImageHash(Bitmap bitmap)
        {
            hash = 0;
            Bitmap = bitmap;
        }

        #endregion

        private delegate void CopyBytesDelegate();

        /// <summary>
        /// Source pointer with read offset, plus destination buffer with write position.
        /// </summary>
        struct GetHashContainer
        {
            public unsafe byte* ptr;
            public int offset;
            public byte[] byteArray;
            public int byteOffset;
        }

        private unsafe void CopyBytesBPP8()
        {
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
        }

        private unsafe void CopyBytesBPP24()
        {
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
        }

        private unsafe void CopyBytesBPP32()
        {
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
            c.byteArray[c.byteOffset++] = c.ptr[c.offset++];
        }

        private unsafe int GetHash()
        {
            Rectangle rect = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
            BitmapData bitmapData = m_bitmap.LockBits(rect,
                ImageLockMode.ReadOnly, m_bitmap.PixelFormat);
            try
            {
            // Stride includes row padding, so integer division gives whole bytes per pixel, e.g.
            // width 10 at 24 bits: stride 32, 32 / 10 = 3.
            int bPP = bitmapData.Stride / bitmapData.Width;

            CopyBytesDelegate copyBytes = null;

            switch (bPP)
            {
                case 0:
                    throw new NullReferenceException("Bits per Pixel coudn't be 0!");
                case 1:
                    copyBytes = CopyBytesBPP8;
                    break;
                case 3:
                    copyBytes = CopyBytesBPP24;
                    break;
                case 4:
                    copyBytes = CopyBytesBPP32;
                    break;
                default:
                    throw new Exception("Unsupported bitmap BPP!");
            }  

            // One sample per step along the longer side; e.g. width 5, height 3 gives samples at
            // (row, column) (0,0), (1,1), (2,2), (0,3), (1,4), as each index wraps to 0 at its
            // limit.
            int maxi = Math.Max(m_bitmap.Height, bitmapData.Width);
            c.byteArray = new byte[maxi * bPP];
            c.byteOffset = 0;

            int incHeight = 0;
            int incWidth = 0;
            c.ptr = (byte*)bitmapData.Scan0.ToPointer();
            for (int i = 0; i < maxi; i++)
            {
                if (incWidth >= bitmapData.Width)
                {
                    incWidth = 0;
                }
                if (incHeight >= bitmapData.Height)
                {
                    incHeight = 0;
                }

                // Byte position of the sampled pixel; copyBytes then advances byteOffset by bPP.
                c.offset = incHeight * bitmapData.Stride + incWidth * bPP;

                copyBytes();

                incWidth++;
                incHeight++;
            }

            }
            finally
            {
                // Runs even when an unsupported format throws, and before the buffer is hashed.
                m_bitmap.UnlockBits(bitmapData);
            }
            byte[] arrayHash = sha.ComputeHash(c.byteArray);
            c.byteArray = null;

            return ShaToInt(arrayHash);
        }

        /// <summary>
        /// Folds the 20-byte digest: bytes 0-4 XORed form the low byte, 5-9 the next, up to 15-19
        /// in the top byte.
        /// </summary>
        private int ShaToInt(byte[] arrayHash)
        {
            return arrayHash[0] ^ arrayHash[1] ^ arrayHash[2] ^ arrayHash[3] ^ arrayHash[4] |
                   (arrayHash[5] ^ arrayHash[6] ^ arrayHash[7] ^ arrayHash[8] ^ arrayHash[9]) << 8 |
                   (arrayHash[10] ^ arrayHash[11] ^ arrayHash[12] ^ arrayHash[13] ^ arrayHash[14]) << 16 |
                   (arrayHash[15] ^ arrayHash[16] ^ arrayHash[17] ^ arrayHash[18] ^ arrayHash[19]) << 24;
        }

        private static SHA1Managed sha = new SHA1Managed();

        /// <summary>
        /// Returns the cached hash, recomputing it while it is 0 and a bitmap is set.
        /// </summary>
        public override int GetHashCode()
        {
            if (hash == 0 && m_bitmap != null)
            {
                hash = GetHash();
           }

            return hash;
        }
    }
}
