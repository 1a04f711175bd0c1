/*
 * Tells whether two bitmaps hold identical encoded image data by converting each to bytes, hashing
 * both with SHA-256 and comparing the two digests.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;

namespace DalveLor
{
    public class CompareImage
    {
        #region enum declaration
        public enum CompareResult
        {
            ciCompareOk,
            ciPixelMismatch,
            ciSizeMismatch
        };
        #endregion

        #region Method "CompareResult Compare(bmp1, bmp2)
        public CompareResult Compare(Bitmap bmp1, Bitmap bmp2)
        {
            CompareResult cr = CompareResult.ciCompareOk;

            //Test to see if we have the same image.
            ImageConverter converter = new ImageConverter();
            Byte[] imageArray1 = new byte[1];
            // ImageConverter produces the image's encoded bytes; the one-byte array only supplies
            // the target type and is then replaced.
            imageArray1 = (Byte[])converter.ConvertTo(bmp1, imageArray1.GetType());
            Byte[] imageArray2 = new byte[1];
            imageArray2 = (Byte[])converter.ConvertTo(bmp2, imageArray2.GetType());

            SHA256Managed sha = new SHA256Managed();
            byte[] output1 = sha.ComputeHash(imageArray1);
            byte[] output2 = sha.ComputeHash(imageArray2);

            // Both SHA-256 digests are 32 bytes long. The loop stops at the first differing byte,
            // and equal digests leave ciCompareOk.
            for (int i = 0; i < output1.Length && i < output2.Length && cr == CompareResult.ciCompareOk; i++)
            {
                if (output1[i] != output2[i])
                {
                    // Any difference in the encoded bytes is reported this way, not only a change
                    // in pixel values.
                    cr = CompareResult.ciPixelMismatch;
                    break;
                }
            }

            bmp1 = null;
            bmp2 = null;

            return cr;
        }
        #endregion
    }
}
