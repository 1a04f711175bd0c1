/*
 * Runs quick quality checks on a picture shown in a PictureBox and provides helpers to resize,
 * crop, compress, compare and clean up image files. Most checks first resample the picture to a
 * fixed grid, 80x107, or 80x35 for isSign, so that fixed pixel coordinates can be sampled and
 * compared against hard-coded per-channel thresholds. checkExposer builds on GetHistogram, isSign
 * calls IsPhoto on the same PictureBox, and checkDuplicate loads each candidate file through
 * LoadBitmap before comparing it with CompareImage. The class has no fields, so calls share no
 * state apart from the files and folders they touch.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalveLor
{
    /// <summary>
    /// Every method works only on its arguments and on files under the given or startup paths, so
    /// one instance can be reused for any number of images and calls can come in any order.
    /// </summary>
    public class ImageScan
    {
        public ImageScan()
        {
 
        }

        /// <summary>
        /// Returns true only when all three sampled tests pass on an 80x107 copy. The top corners
        /// (5,5) and (75,5) must be close in colour, and the bottom-centre pixel (40,102) must
        /// differ from each corner. Example: corners (200,200,200) and (210,205,198) differ by
        /// 10,5,2, so the top test passes. A bottom pixel of (120,90,80) differs from the left
        /// corner by 80 on red, which is over 25, and from the right corner by 90, which is over
        /// 20, so the result is true.
        /// </summary>
        public bool IsPhoto(ref PictureBox picbox)
        {
            bool bTopresult2, bAnotherresult2, bYatbottom;
            int diffR, diffG, diffB;

            // The fixed 80x107 size makes the sampled coordinates below valid whatever the source
            // size is, since every x stays within 0..79 and every y within 0..106.
            Bitmap oBitmap = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            diffR = 100;
            diffG = 100;
            diffB = 100;

            // Each channel difference is an absolute value from 0 to 255, so the test below does
            // not depend on which corner is brighter.
            diffR = Math.Abs(oBitmap.GetPixel(5, 5).R - oBitmap.GetPixel(75, 5).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 5).G - oBitmap.GetPixel(75, 5).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 5).B - oBitmap.GetPixel(75, 5).B);

            // All three channels must be strictly under 50. A single channel at 50 or more marks
            // the top edge as not uniform.
            if (diffR < 50 && diffG < 50 && diffB < 50)
            {
                bTopresult2 = true;
            }
            else
            {
                bTopresult2 = false;
            }

            // The differences are taken signed here and made absolute just below, so the result is
            // the same as in the block above.
            diffR = oBitmap.GetPixel(40, 102).R - oBitmap.GetPixel(5, 5).R;
            diffG = oBitmap.GetPixel(40, 102).G - oBitmap.GetPixel(5, 5).G;
            diffB = oBitmap.GetPixel(40, 102).B - oBitmap.GetPixel(5, 5).B;
            diffR = Math.Abs(diffR);
            diffG = Math.Abs(diffG);
            diffB = Math.Abs(diffB);
            // One channel over 25 is enough. The bottom-centre pixel only has to stand out from
            // the left corner on a single channel.
            if (diffR > 25 || diffG > 25 || diffB > 25)
            {
                bAnotherresult2 = true;
            }
            else
            {
                bAnotherresult2 = false;
            }
            diffR = oBitmap.GetPixel(40, 102).R - oBitmap.GetPixel(75, 5).R;
            diffG = oBitmap.GetPixel(40, 102).G - oBitmap.GetPixel(75, 5).G;
            diffB = oBitmap.GetPixel(40, 102).B - oBitmap.GetPixel(75, 5).B;
            diffR = Math.Abs(diffR);
            diffG = Math.Abs(diffG);
            diffB = Math.Abs(diffB);
            // The right-corner comparison uses a lower threshold of 20 than the left-corner
            // comparison of 25.
            if (diffR > 20 || diffG > 20 || diffB > 20)
            {
                bYatbottom = true;
            }
            else
            {
                bYatbottom = false;
            }


            // All pixel reads are finished here, so the scaled copy is released before the final
            // decision.
            oBitmap.Dispose();

            if (bTopresult2 == true && bAnotherresult2 == true && bYatbottom == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks a wide 80x35 copy for near-uniform colour. Six point pairs are compared: the two
        /// top corners, a bottom pair, both diagonals and the left and right edges. Every channel
        /// of every pair must differ by less than 35, and IsPhoto must report false for the same
        /// PictureBox. Example: a plain strip whose sampled points are all within 20 of each other
        /// passes all six tests, and the result then depends only on IsPhoto.
        /// </summary>
        public bool isSign(ref PictureBox picbox)
        {
            bool blUp, blDown, blDiagonalDown, blDiagonalUp, blLeftSide, blRightSide;
            int diffR, diffG, diffB;

            // This check samples a different size from the other checks. Rows 30 and 33 used below
            // exist only because the height is 35, which gives rows 0..34.
            Bitmap oBitmap = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 35)));

            diffR = 100;
            diffG = 100;
            diffB = 100;

            diffR = Math.Abs(oBitmap.GetPixel(5, 5).R - oBitmap.GetPixel(75, 5).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 5).G - oBitmap.GetPixel(75, 5).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 5).B - oBitmap.GetPixel(75, 5).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blUp = true;
            }
            else
            {
                blUp = false;
            }

            // This bottom pair is taken at slightly different rows, 30 on the left and 33 on the
            // right, but both rows lie inside the strip.
            diffR = Math.Abs(oBitmap.GetPixel(5, 30).R - oBitmap.GetPixel(75, 33).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 30).G - oBitmap.GetPixel(75, 33).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 30).B - oBitmap.GetPixel(75, 33).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blDown = true;
            }
            else
            {
                blDown = false;
            }

            diffR = Math.Abs(oBitmap.GetPixel(5, 5).R - oBitmap.GetPixel(75, 30).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 5).G - oBitmap.GetPixel(75, 30).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 5).B - oBitmap.GetPixel(75, 30).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blDiagonalDown = true;
            }
            else
            {
                blDiagonalDown = false;
            }

            diffR = Math.Abs(oBitmap.GetPixel(5, 30).R - oBitmap.GetPixel(75, 5).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 30).G - oBitmap.GetPixel(75, 5).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 30).B - oBitmap.GetPixel(75, 5).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blDiagonalUp = true;
            }
            else
            {
                blDiagonalUp = false;
            }

            diffR = Math.Abs(oBitmap.GetPixel(5, 30).R - oBitmap.GetPixel(5, 5).R);
            diffG = Math.Abs(oBitmap.GetPixel(5, 30).G - oBitmap.GetPixel(5, 5).G);
            diffB = Math.Abs(oBitmap.GetPixel(5, 30).B - oBitmap.GetPixel(5, 5).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blLeftSide = true;
            }
            else
            {
                blLeftSide = false;
            }

            diffR = Math.Abs(oBitmap.GetPixel(75, 5).R - oBitmap.GetPixel(75, 30).R);
            diffG = Math.Abs(oBitmap.GetPixel(75, 5).G - oBitmap.GetPixel(75, 30).G);
            diffB = Math.Abs(oBitmap.GetPixel(75, 5).B - oBitmap.GetPixel(75, 30).B);

            if (diffR < 35 && diffG < 35 && diffB < 35)
            {
                blRightSide = true;
            }
            else
            {
                blRightSide = false;
            }

            oBitmap.Dispose();

            // IsPhoto reads picbox.Image again and makes its own 80x107 copy. A picture that
            // passes the photo test is therefore never reported as a sign, however uniform its
            // strip samples are.
            if (IsPhoto(ref picbox) != true && blUp == true && blDown == true && blDiagonalDown == true && blDiagonalUp == true && blLeftSide == true && blRightSide == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Counts edge pixels and returns true when the count falls outside a band. Each pixel is
        /// compared with one neighbour: the diagonal (x+1,y+1) when it exists, else the pixel below
        /// for the last column, else the pixel to the right for the last row. The bottom-right
        /// pixel has no neighbour. The neighbour counts as an edge when the Euclidean RGB distance
        /// is above Threshold. That distance is at most about 441.7, sqrt(3*255*255), so a
        /// Threshold of 442 or more marks no pixel.
        /// </summary>
        public bool IsBlur(ref PictureBox picbox, float Threshold, Color EdgeColor)
        {
            Bitmap oBitmap = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));
            // A second 80x107 copy is kept unpainted, so the grey test further down sees the real
            // colours and not EdgeColor.
            Bitmap orginalPic = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            int matrixNumber = 0;
            bool edgeDetectSuccess = false;
            // The working canvas is a separate copy drawn from oBitmap. Edge pixels are painted
            // onto it, and the scaled source stays unchanged.
            Bitmap s_tempBitmap = new Bitmap(oBitmap.Width, oBitmap.Height);
            Graphics g = Graphics.FromImage(s_tempBitmap);
            g.DrawImage(oBitmap, new Rectangle(0, 0, oBitmap.Width, oBitmap.Height), new Rectangle(0, 0, oBitmap.Width, oBitmap.Height), GraphicsUnit.Pixel);
            g.Dispose();
            // The scan goes column by column and each neighbour lies ahead of the current pixel,
            // either in a later column or further down the same column. Every comparison therefore
            // reads colours that have not yet been painted with EdgeColor. Changing the loop order
            // or the choice of neighbour would break this.
            for (int x = 0; x < s_tempBitmap.Width; x++)
            {
                for (int y = 0; y < s_tempBitmap.Height; y++)
                {
                    bool matrix_x_plus_one_availbel = false;
                    Color top = s_tempBitmap.GetPixel(x, y);
                    if (y < s_tempBitmap.Height - 1 && x < s_tempBitmap.Width - 1)
                    {
                        Color diagonal = s_tempBitmap.GetPixel(x + 1, y + 1);
                        if (Math.Sqrt((top.R - diagonal.R) * (top.R - diagonal.R) + (top.G - diagonal.G) * (top.G - diagonal.G) + (top.B - diagonal.B) * (top.B - diagonal.B)) > Threshold)
                        {
                            s_tempBitmap.SetPixel(x, y, EdgeColor);
                            matrixNumber++;
                        }
                        matrix_x_plus_one_availbel = true;
                    }
                    if (y < s_tempBitmap.Height - 1 && !matrix_x_plus_one_availbel)
                    {
                        Color bottom = s_tempBitmap.GetPixel(x, y + 1);
                        if (Math.Sqrt((top.R - bottom.R) * (top.R - bottom.R) + (top.G - bottom.G) * (top.G - bottom.G) + (top.B - bottom.B) * (top.B - bottom.B)) > Threshold)
                        {
                            s_tempBitmap.SetPixel(x, y, EdgeColor);
                            matrixNumber++;
                        }
                        matrix_x_plus_one_availbel = true;
                    }
                    if (x < s_tempBitmap.Width - 1 && !matrix_x_plus_one_availbel)
                    {
                        Color right = s_tempBitmap.GetPixel(x + 1, y);
                        if (Math.Sqrt((top.R - right.R) * (top.R - right.R) + (top.G - right.G) * (top.G - right.G) + (top.B - right.B) * (top.B - right.B)) > Threshold)
                        {
                            s_tempBitmap.SetPixel(x, y, EdgeColor);
                            matrixNumber++;
                        }
                        matrix_x_plus_one_availbel = true;
                    }
                }
            }
            // One is added to the count before the ranges are applied. For example, 249 marked
            // pixels become 250, which is outside the "fewer than 250" range used for grey pixels.
            matrixNumber++;


            // The ranges depend on whether the pixel is grey (R=G=B). Grey pixels yield true when
            // the count is below 250 or above 3000, and colour pixels when it is below 300 or
            // above 3500. Example: a count of 1200 at a colour pixel lies between 300 and 3500, so
            // the flag is false.
            for (int yOrginal = 0; yOrginal < orginalPic.Height; yOrginal++)
            {
                for (int xOrginal = 0; xOrginal < orginalPic.Width; xOrginal++)
                {
                    Color ColorUp = orginalPic.GetPixel(xOrginal, yOrginal);
                    if (ColorUp.R == ColorUp.G & ColorUp.R == ColorUp.B && ColorUp.G == ColorUp.B)
                    {
                        if (matrixNumber < 250)
                            edgeDetectSuccess = true;
                        else if (matrixNumber > 3000)
                            edgeDetectSuccess = true;
                        else
                            edgeDetectSuccess = false;
                    }
                    else
                    {
                        if (matrixNumber < 300)
                            edgeDetectSuccess = true;
                        else if (matrixNumber > 3500)
                            edgeDetectSuccess = true;
                        else
                            edgeDetectSuccess = false;
                    }
                }
            }

            s_tempBitmap.Dispose();
            oBitmap.Dispose();
            orginalPic.Dispose();
            return edgeDetectSuccess;
        }

        /// <summary>
        /// Scores contrast by adding the per-channel |a-b| differences between two pixels, which
        /// gives 0..765 per pair. colorcontrast3, the gap between the bottom-centre pixel's
        /// contrast against each top corner, must be under 50. If the bottom points (30,102) and
        /// (50,102) are close, under 50, the cross pairs are tested. Otherwise the bottom-centre
        /// pairs are tested. Both chosen scores must lie strictly between 125 and 600. Example:
        /// scores 300 and 320 give a gap of 20, and both lie in range, so the result is true.
        /// </summary>
        public bool checkColorContrast(ref PictureBox picbox)
        {
            Bitmap oBitmap = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));
            // Max minus Min on each channel gives the absolute difference without a sign check.
            // This pair links bottom point (30,102) to the top-right corner, and the next pair
            // links (50,102) to the top-left corner.
            float colorcontrast1forbar = (Math.Max(oBitmap.GetPixel(30, 102).R, oBitmap.GetPixel(75, 5).R) - Math.Min(oBitmap.GetPixel(30, 102).R, oBitmap.GetPixel(75, 5).R)) +
                (Math.Max(oBitmap.GetPixel(30, 102).G, oBitmap.GetPixel(75, 5).G) - Math.Min(oBitmap.GetPixel(30, 102).G, oBitmap.GetPixel(75, 5).G)) +
                (Math.Max(oBitmap.GetPixel(30, 102).B, oBitmap.GetPixel(75, 5).B) - Math.Min(oBitmap.GetPixel(30, 102).B, oBitmap.GetPixel(75, 5).B));
            float colorcontrast2forbar = (Math.Max(oBitmap.GetPixel(50, 102).R, oBitmap.GetPixel(5, 5).R) - Math.Min(oBitmap.GetPixel(50, 102).R, oBitmap.GetPixel(5, 5).R)) +
                (Math.Max(oBitmap.GetPixel(50, 102).G, oBitmap.GetPixel(5, 5).G) - Math.Min(oBitmap.GetPixel(50, 102).G, oBitmap.GetPixel(5, 5).G)) +
                (Math.Max(oBitmap.GetPixel(50, 102).B, oBitmap.GetPixel(5, 5).B) - Math.Min(oBitmap.GetPixel(50, 102).B, oBitmap.GetPixel(5, 5).B));
            // This compares the two bottom points with each other. A value under 50 means the
            // bottom row looks uniform, and it decides which pair of scores is tested below.
            float colorcontrast3forbar = (Math.Max(oBitmap.GetPixel(50, 102).R, oBitmap.GetPixel(30, 102).R) - Math.Min(oBitmap.GetPixel(50, 102).R, oBitmap.GetPixel(30, 102).R)) +
                (Math.Max(oBitmap.GetPixel(50, 102).G, oBitmap.GetPixel(30, 102).G) - Math.Min(oBitmap.GetPixel(50, 102).G, oBitmap.GetPixel(30, 102).G)) +
                (Math.Max(oBitmap.GetPixel(50, 102).B, oBitmap.GetPixel(30, 102).B) - Math.Min(oBitmap.GetPixel(50, 102).B, oBitmap.GetPixel(30, 102).B));

            Color colorForegnd = oBitmap.GetPixel(40, 10); ;
            float colorcontrast1 = (Math.Max(oBitmap.GetPixel(40, 102).R, oBitmap.GetPixel(75, 5).R) - Math.Min(oBitmap.GetPixel(40, 102).R, oBitmap.GetPixel(75, 5).R)) +
                (Math.Max(oBitmap.GetPixel(40, 102).G, oBitmap.GetPixel(75, 5).G) - Math.Min(oBitmap.GetPixel(40, 102).G, oBitmap.GetPixel(75, 5).G)) +
                (Math.Max(oBitmap.GetPixel(40, 102).B, oBitmap.GetPixel(75, 5).B) - Math.Min(oBitmap.GetPixel(40, 102).B, oBitmap.GetPixel(75, 5).B));
            float colorcontrast2 = (Math.Max(oBitmap.GetPixel(40, 102).R, oBitmap.GetPixel(5, 5).R) - Math.Min(oBitmap.GetPixel(40, 102).R, oBitmap.GetPixel(5, 5).R)) +
                (Math.Max(oBitmap.GetPixel(40, 102).G, oBitmap.GetPixel(5, 5).G) - Math.Min(oBitmap.GetPixel(40, 102).G, oBitmap.GetPixel(5, 5).G)) +
                (Math.Max(oBitmap.GetPixel(40, 102).B, oBitmap.GetPixel(5, 5).B) - Math.Min(oBitmap.GetPixel(40, 102).B, oBitmap.GetPixel(5, 5).B)); ;
            // A wide gap means the bottom-centre pixel contrasts very differently with the two top
            // corners. Any such picture is rejected before the range tests.
            float colorcontrast3 = colorcontrast1 - colorcontrast2;
            colorcontrast3 = Math.Abs(colorcontrast3);
            oBitmap.Dispose();

            if (colorcontrast3 < 50)
            {
                if (colorcontrast3forbar < 50)
                {
                    if (colorcontrast1forbar > 125 && colorcontrast1forbar < 600 && colorcontrast2forbar > 125 && colorcontrast2forbar < 600)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (colorcontrast1 > 125 && colorcontrast1 < 600 && colorcontrast2 > 125 && colorcontrast2 < 600)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a 256-bin histogram of the integer mean of R, G and B. The mean is truncated, so
        /// (10,11,13) gives 34/3 = 11. Because each channel is at most 255, the index always stays
        /// within 0..255. The bins add up to width*height, which is 8560 for an 80x107 copy.
        /// </summary>
        public long[] GetHistogram(Bitmap picture)
        {
            long[] HistogramData = new long[256];
            for (int x = 0; x < picture.Size.Width; x++)
            {
                for (int y = 0; y < picture.Size.Height; y++)
                {
                    Color pixel = picture.GetPixel(x, y);
                    long average = 0;
                    average += pixel.R;
                    average += pixel.G;
                    average += pixel.B;
                    average = average / 3;
                    HistogramData[average]++;
                }
            }
            return HistogramData;
        }

        /// <summary>
        /// Sorts the array in place in ascending order and returns the same array object, not a
        /// copy. It makes Length-1 full passes of adjacent swaps. Arrays of length 0 or 1 come back
        /// unchanged.
        /// </summary>
        public long[] BubbleSort(long[] ar)
        {
            for (int j = 1; j < ar.Length; j++)
            {
                for (int i = 0; i < ar.Length - 1; i++)
                    if (ar[i] > ar[i + 1])
                        Swap(ar, i);
            }
            return ar;
        }
        /// <summary>
        /// Exchanges ar[first] and ar[first+1]. The caller must keep first at most Length-2, and
        /// BubbleSort does this through its i &lt; Length-1 bound.
        /// </summary>
        public void Swap(long[] ar, int first)
        {
            long tmpVal = ar[first];
            ar[first] = ar[first + 1];
            ar[first + 1] = tmpVal;
        }

        /// <summary>
        /// Starts from arr[0], so an empty array throws IndexOutOfRangeException. Any non-empty
        /// array returns its largest value.
        /// </summary>
        public long max(long[] arr)
        {
            long number = arr[0];
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] > number)
                {
                    number = arr[i];
                }
            }
            return number;
        }

        /// <summary>
        /// Works like max, with the same exception on an empty array, and returns the smallest
        /// value.
        /// </summary>
        public long min(long[] arr)
        {
            long number = arr[0];
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] < number)
                {
                    number = arr[i];
                }
            }
            return number;
        }

        /// <summary>
        /// Returns the last index whose value equals max. When nothing matches it returns 0, which
        /// looks the same as a match at index 0.
        /// </summary>
        public long getPosition(long[] arr, long max)
        {
            int position = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == max)
                {
                    position = i;
                }
            }
            return position;
        }

        /// <summary>
        /// Converts bytes to kilobytes, rounds to two decimals and appends two spaces and "KB".
        /// Example: 1536 bytes becomes 1.5, giving "1.5  KB". ToString uses the current culture's
        /// decimal separator.
        /// </summary>
        public string checkFileSize(string fileName)
        {
            FileInfo orginalFile = new FileInfo(fileName);
            float orginalFileSize = (orginalFile.Length) / 1024f;
            return Math.Round(orginalFileSize, 2).ToString() + "  KB";
        }

        /// <summary>
        /// Classifies exposure from the 8560-pixel histogram of an 80x107 copy by weighing bright
        /// bins (128..255) against dark bins (0..127). The two halves always add up to 8560, so the
        /// difference equals 2*bright - 8560. Overexposed therefore means more than 8030 bright
        /// pixels, and underexposed means fewer than 1780. Example: 2000 bright pixels give
        /// 2000-6560 = -4560, which is not below -5000, so the picture is properly exposed.
        /// </summary>
        public CheckExposer checkExposer(ref PictureBox picbox)
        {
            Bitmap orginalPic = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            CheckExposer returnVal = CheckExposer.ceProperlyExposed;

            long[] histogramData = GetHistogram(orginalPic);
            long maxVal = max(histogramData);
            long minVal = min(histogramData);

            long maxPosition = getPosition(histogramData, maxVal);

            long afterMaxVal = 0;
            long beforeMaxVal = 0;

            for (int i = 0; i <= 127; i++)
            {
                beforeMaxVal += histogramData[i];
            }

            for (int i = 128; i <= 255; i++)
            {
                afterMaxVal += histogramData[i];
            }

            if ((afterMaxVal - beforeMaxVal) > 7500)
            {
                returnVal = CheckExposer.ceOverExposed;
            }
            else if ((afterMaxVal - beforeMaxVal) < -5000)
            {
                returnVal = CheckExposer.ceUnderExposed;
            }
            else
                returnVal = CheckExposer.ceProperlyExposed;

            orginalPic.Dispose();

            return returnVal;
        }

        /// <summary>
        /// Compares only the two top corners (5,5) and (75,5). If the channel differences add up to
        /// less than 100, the background is reported clear.
        /// </summary>
        public CheckBackGround checkBackgroundold(ref PictureBox picbox)
        {
            CheckBackGround returnVal = CheckBackGround.cbBgClear;
            Bitmap orginalPic = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            float totalPiexlDiff = (Math.Max(orginalPic.GetPixel(5, 5).R, orginalPic.GetPixel(75, 5).R) - Math.Min(orginalPic.GetPixel(5, 5).R, orginalPic.GetPixel(75, 5).R)) +
                (Math.Max(orginalPic.GetPixel(5, 5).G, orginalPic.GetPixel(75, 5).G) - Math.Min(orginalPic.GetPixel(5, 5).G, orginalPic.GetPixel(75, 5).G)) +
                (Math.Max(orginalPic.GetPixel(5, 5).B, orginalPic.GetPixel(75, 5).B) - Math.Min(orginalPic.GetPixel(5, 5).B, orginalPic.GetPixel(75, 5).B));

            orginalPic.Dispose();

            if (totalPiexlDiff < 100)
            {
                returnVal = CheckBackGround.cbBgClear;
            }
            else
            {
                returnVal = CheckBackGround.cbBgNotClear;
            }

            orginalPic.Dispose();

            return returnVal;
        }

        /// <summary>
        /// The background is not clear if any one rule fails. The top corners (5,5)/(75,5) must sum
        /// to under 100, and (7,7)/(72,7) to under 50. The picture is also rejected when both
        /// (7,5)/(72,10) and (7,10)/(72,10) exceed 50. Every branch that fails gives the same
        /// result, so the order of the tests does not change the outcome. Example: sums of 40, 30,
        /// 60 and 20 pass the first two rules, and the third fails only on one pair, so the result
        /// is clear.
        /// </summary>
        public CheckBackGround checkBackground(ref PictureBox picbox)
        {
            CheckBackGround returnVal = CheckBackGround.cbBgClear;
            Bitmap orginalPic = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            float coor1 = (Math.Max(orginalPic.GetPixel(7, 7).R, orginalPic.GetPixel(72, 7).R) - Math.Min(orginalPic.GetPixel(7, 7).R, orginalPic.GetPixel(72, 7).R)) +
                (Math.Max(orginalPic.GetPixel(7, 7).G, orginalPic.GetPixel(72, 7).G) - Math.Min(orginalPic.GetPixel(7, 7).G, orginalPic.GetPixel(72, 7).G)) +
                (Math.Max(orginalPic.GetPixel(7, 7).B, orginalPic.GetPixel(72, 7).B) - Math.Min(orginalPic.GetPixel(7, 7).B, orginalPic.GetPixel(72, 7).B));

            float coor2 = (Math.Max(orginalPic.GetPixel(7, 5).R, orginalPic.GetPixel(72, 10).R) - Math.Min(orginalPic.GetPixel(7, 5).R, orginalPic.GetPixel(72, 10).R)) +
                (Math.Max(orginalPic.GetPixel(7, 5).G, orginalPic.GetPixel(72, 10).G) - Math.Min(orginalPic.GetPixel(7, 5).G, orginalPic.GetPixel(72, 10).G)) +
                (Math.Max(orginalPic.GetPixel(7, 5).B, orginalPic.GetPixel(72, 10).B) - Math.Min(orginalPic.GetPixel(7, 5).B, orginalPic.GetPixel(72, 10).B));

            float coor3 = (Math.Max(orginalPic.GetPixel(7, 10).R, orginalPic.GetPixel(72, 10).R) - Math.Min(orginalPic.GetPixel(7, 10).R, orginalPic.GetPixel(72, 10).R)) +
               (Math.Max(orginalPic.GetPixel(7, 10).G, orginalPic.GetPixel(72, 10).G) - Math.Min(orginalPic.GetPixel(7, 10).G, orginalPic.GetPixel(72, 10).G)) +
               (Math.Max(orginalPic.GetPixel(7, 10).B, orginalPic.GetPixel(72, 10).B) - Math.Min(orginalPic.GetPixel(7, 10).B, orginalPic.GetPixel(72, 10).B));

            float totalPiexlDiff = (Math.Max(orginalPic.GetPixel(5, 5).R, orginalPic.GetPixel(75, 5).R) - Math.Min(orginalPic.GetPixel(5, 5).R, orginalPic.GetPixel(75, 5).R)) +
                (Math.Max(orginalPic.GetPixel(5, 5).G, orginalPic.GetPixel(75, 5).G) - Math.Min(orginalPic.GetPixel(5, 5).G, orginalPic.GetPixel(75, 5).G)) +
                (Math.Max(orginalPic.GetPixel(5, 5).B, orginalPic.GetPixel(75, 5).B) - Math.Min(orginalPic.GetPixel(5, 5).B, orginalPic.GetPixel(75, 5).B));

            if (!(totalPiexlDiff < 100))
            {
                returnVal = CheckBackGround.cbBgNotClear;
            }
            else if (!(coor1 < 50))
            {
                returnVal = CheckBackGround.cbBgNotClear;
            }
            else if (coor2 > 50 && coor3 > 50)
            {
                returnVal = CheckBackGround.cbBgNotClear;
            }
            else
            {
                returnVal = CheckBackGround.cbBgClear;
            }

            orginalPic.Dispose();

            return returnVal;
        }

        /// <summary>
        /// Counts every pixel of an 80x107 copy into one bucket. Grey pixels (R=G=B) go to
        /// blackandwhitecounter. Pixels with all channels over 100 go to red when R beats both G
        /// and B, to green when G is at least R and beats B, and otherwise to colorcoutner, which
        /// is reported as coBlue. All other pixels go to none. A tie between R and G therefore goes
        /// to the green side.
        /// </summary>
        public CheckOverlay checkOverlay(ref PictureBox picbox)
        {
            CheckOverlay returnVal = CheckOverlay.coNo;
            Bitmap orginalPic = (new Bitmap(picbox.Image, new System.Drawing.Size(80, 107)));

            Color ColorUp = new Color();
            int redcounter = 0, greencounter = 0, colorcoutner = 0, blackandwhitecounter = 0, none = 0;
            int height = orginalPic.Height;
            int width = orginalPic.Width;
            int total = height * width;
            for (int i = 0; i < orginalPic.Height; i++)
            {
                for (int j = 0; j < orginalPic.Width; j++)
                {
                    ColorUp = orginalPic.GetPixel(j, i);
                    if (ColorUp.R == ColorUp.G & ColorUp.R == ColorUp.B && ColorUp.G == ColorUp.B)
                    {
                        blackandwhitecounter++;
                        returnVal = CheckOverlay.coBlackAndWhite;
                    }
                    else
                    {
                        if (ColorUp.R > 100 && ColorUp.G > 100 && ColorUp.B > 100)
                        {
                            if (ColorUp.R > ColorUp.G)
                            {
                                if (ColorUp.R > ColorUp.B)
                                {
                                    redcounter++;
                                }
                                else
                                {
                                    colorcoutner++;
                                }
                            }
                            else //  green greator than red
                            {
                                if (ColorUp.G > ColorUp.B)
                                {
                                    greencounter++;
                                }
                                else
                                {
                                    colorcoutner++;
                                }
                            }
                        }
                        else
                        {
                            none++;
                        }
                    }
                }
            }

            orginalPic.Dispose();

            // The picture is reported black and white only when all 8560 pixels are grey.
            if (blackandwhitecounter == total && blackandwhitecounter > (total - 2000))
            {
                returnVal = CheckOverlay.coBlackAndWhite;
                return returnVal;
            }

            // When some pixels are grey, the answer is whichever of red, green or the other bucket
            // is strictly largest. Ties, or all three being zero, fall through to coColor.
            if (blackandwhitecounter != 0)
            {
                if (redcounter > greencounter && redcounter > colorcoutner)
                {
                    returnVal = CheckOverlay.coRed;

                    return returnVal;
                }

                if (greencounter > redcounter && greencounter > colorcoutner)
                {
                    returnVal = CheckOverlay.coGreen;

                    return returnVal;
                }

                if (colorcoutner > greencounter && colorcoutner > redcounter)
                {
                    returnVal = CheckOverlay.coBlue;

                    return returnVal;
                }
            }
            else
            {
                // When no pixel is grey, a single hue is reported only when every pixel landed in
                // that one bucket. Example: 8560 red pixels give coRed, while 8559 red pixels and
                // one dark pixel give coColor.
                if (redcounter > greencounter && redcounter > colorcoutner && redcounter == total && redcounter >= total - total * 20 / 100)
                {
                    returnVal = CheckOverlay.coRed;

                    return returnVal;
                }

                if (greencounter > redcounter && greencounter > colorcoutner && greencounter == total && greencounter >= total - total * 20 / 100)
                {
                    returnVal = CheckOverlay.coGreen;

                    return returnVal;
                }

                if (colorcoutner > greencounter && colorcoutner > redcounter && colorcoutner == total && colorcoutner >= total - total * 20 / 100)
                {
                    returnVal = CheckOverlay.coBlue;

                    return returnVal;
                }

                returnVal = CheckOverlay.coColor;
                return returnVal;
            }

            returnVal = CheckOverlay.coColor;
            return returnVal;
        }

        /// <summary>
        /// Adds Value/255 to each of R, G and B through the translation row of a colour matrix.
        /// Example: Value 51 gives 0.2, which brightens by about 51 levels, and a negative Value
        /// darkens. The source bitmap is only read. A new bitmap of the same size is returned, and
        /// the caller must dispose it.
        /// </summary>
        public Bitmap AdjustBrightness(Bitmap Image, int Value)
        {
            System.Drawing.Bitmap TempBitmap = Image;
            float FinalValue = Value / 255.0f;
            System.Drawing.Bitmap NewBitmap = new System.Drawing.Bitmap(TempBitmap.Width, TempBitmap.Height);
            System.Drawing.Graphics NewGraphics = System.Drawing.Graphics.FromImage(NewBitmap);
            float[][] FloatColorMatrix ={
                                     new float[] {1, 0, 0, 0, 0},
                                     new float[] {0, 1, 0, 0, 0},
                                     new float[] {0, 0, 1, 0, 0},
                                     new float[] {0, 0, 0, 1, 0},
                                     new float[] {FinalValue, FinalValue, FinalValue, 1, 1}
                                 };

            System.Drawing.Imaging.ColorMatrix NewColorMatrix = new System.Drawing.Imaging.ColorMatrix(FloatColorMatrix);
            System.Drawing.Imaging.ImageAttributes Attributes = new System.Drawing.Imaging.ImageAttributes();
            Attributes.SetColorMatrix(NewColorMatrix);
            NewGraphics.DrawImage(TempBitmap, new Rectangle(0, 0, TempBitmap.Width, TempBitmap.Height), 0, 0, TempBitmap.Width, TempBitmap.Height, GraphicsUnit.Pixel, Attributes);
            Attributes.Dispose();
            NewGraphics.Dispose();
            return NewBitmap;
        }

        /// <summary>
        /// Scans every pixel of the bitmap at its full size, without resampling, so the cost grows
        /// with the image size. It returns true only when every pixel has R=G=B. A bitmap with no
        /// pixels gives 0 == 0 and so returns true.
        /// </summary>
        public bool isBlackAndWhite(Bitmap myBitmap)
        {
            Color ColorUp = new Color();
            int blackandwhitecounter = 0;
            int height = myBitmap.Height;
            int width = myBitmap.Width;
            int total = height * width;
            for (int i = 0; i < myBitmap.Height; i++)
            {
                for (int j = 0; j < myBitmap.Width; j++)
                {
                    ColorUp = myBitmap.GetPixel(j, i);
                    if (ColorUp.R == ColorUp.G & ColorUp.R == ColorUp.B && ColorUp.G == ColorUp.B)
                    {
                        blackandwhitecounter++;
                    }
                }
            }
            if (blackandwhitecounter == total)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for a matching .jpg in PhotoPath\batch\Photo. Each file is loaded through
        /// LoadBitmap so that it is not left locked, and then compared with b1. Any comparison
        /// result whose name is not "ciPixelMismatch" counts as a duplicate. On the first match the
        /// method returns true, with FormNo set to the file name without ".jpg". Otherwise FormNo
        /// stays "" and the result is false. b1 is never disposed here, so the caller keeps
        /// ownership of it.
        /// </summary>
        public bool checkDuplicate(string PhotoPath, string batch, Bitmap b1, out string FormNo)
        {
            CompareImage idx = new CompareImage();
            FormNo = "";
            string photofolderpath = PhotoPath + "\\" + batch + "\\Photo";
            // Directory.GetFiles throws when the folder does not exist. The order of the files is
            // not specified, so if several files match, any of them may be the one reported.
            string[] files = System.IO.Directory.GetFiles(PhotoPath + "\\" + batch + "\\Photo", "*.jpg");
            string comparestatus = "";
            foreach (string f in files)
            {
                Bitmap b2 = LoadBitmap(f);
                comparestatus = idx.Compare(b1, b2).ToString();
                if (comparestatus.Equals("ciPixelMismatch"))
                {

                }
                else
                {
                    b2.Dispose();
                    // Finds the last separator so that only the file name remains. If there is no
                    // separator, LastIndexOfAny returns -1 and the whole string is kept. Example:
                    // "...\Photo\A123.jpg" gives "A123".
                    int LastIndex = f.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar });
                    FormNo = f.Substring(LastIndex + 1, f.Length - LastIndex - 1).Replace(".jpg", "");
                    return true;
                }
                b2.Dispose();
            }
            return false;
        }
              /// <summary>
              /// Stretches the image to exactly imgWidth x imgHeight as 24bpp RGB, keeps the source
              /// DPI and uses bicubic high-quality drawing, without preserving the aspect ratio. If
              /// any step throws, the input object itself is returned, so the caller may get back
              /// the same bitmap it passed in and must not dispose both.
              /// </summary>
              public Bitmap ZoomWithResolution(Bitmap imgPhoto, int imgWidth, int imgHeight)
        {
            try
            {
                Bitmap bmPhoto = new Bitmap(Convert.ToInt32(imgWidth), Convert.ToInt32(imgHeight), PixelFormat.Format24bppRgb);
                bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);
                Graphics grPhoto = Graphics.FromImage(bmPhoto);
                grPhoto.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                grPhoto.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                grPhoto.DrawImage(imgPhoto, new Rectangle(0, 0, Convert.ToInt32(imgWidth), Convert.ToInt32(imgHeight)), new Rectangle(0, 0, imgPhoto.Width, imgPhoto.Height), GraphicsUnit.Pixel);
                grPhoto.Dispose();
                return bmPhoto;
            }
            catch
            {
                return imgPhoto;
            }

        }

        /// <summary>
        /// Scales the image to fit within Width x Height while keeping its aspect ratio, using the
        /// smaller of the two ratios. Example: 400x600 into 80x107 gives ratios 0.2 and about
        /// 0.1783. The smaller ratio gives 71.33 x 107, and Convert.ToInt32 rounds this to 71x107.
        /// The result is 24bpp RGB with the source DPI.
        /// </summary>
        public Bitmap FixedSize(Image imgPhoto, int Width, int Height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)Width / (float)sourceWidth);
            nPercentH = ((float)Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }

            Bitmap bmPhoto = new Bitmap(Convert.ToInt32(sourceWidth * nPercent), Convert.ToInt32(sourceHeight * nPercent), PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            grPhoto.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            grPhoto.DrawImage(imgPhoto, new Rectangle(0, 0, Convert.ToInt32(sourceWidth * nPercent), Convert.ToInt32(sourceHeight * nPercent)), new Rectangle(0, 0, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
            grPhoto.Dispose();
            return bmPhoto;
        }

        /// <summary>
        /// Reports whether the image is exactly w x h. The cast throws InvalidCastException when
        /// img is not a Bitmap. Setting the local to null does not dispose img.
        /// </summary>
        public bool checkDimention(Image img, int w,int h)
        {
            bool returnVal;
            Bitmap bmPhoto = (Bitmap)img;
            if (bmPhoto.Width != w || bmPhoto.Height != h)
                returnVal = false;
            else
                returnVal = true;
            bmPhoto = null;
            return returnVal;
        }

        /// <summary>
        /// Saves the image as a JPEG with the given Quality setting, overwriting any existing file
        /// at Imagepath. After saving, the original image is disposed, so the caller must not use
        /// it again. When no JPEG encoder is found, nothing is written and the image is left
        /// undisposed.
        /// </summary>
        public void CompressImage(Image original, int quality, string Imagepath)
        {
            ImageCodecInfo myImageCodecInfo = null;

            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders(); // get the encoders
            foreach (ImageCodecInfo encoder in encoders) //ithe we are getting information about all those Encoder all those type like JPEG,GIF,PNG, etc
            {
                if (encoder.FormatID == ImageFormat.Jpeg.Guid) //if eh encoder that we are getting is the encode toa pply on image , means if the encoder type is jpeg  then we are assigning it to imagecodecinfo object.
                {
                    myImageCodecInfo = encoder;
                    break;
                }
            }

            #region save_photo
            if (myImageCodecInfo != null)  //means the encoder is found in the formats
            {
                // Create an Encoder object based on the GUID for the Quality parameter category.
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality; //creating the encode object.

                // An EncoderParameters object has an array of EncoderParameter objects. In this case, there is only one EncoderParameter object in the array.
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, quality); // creating the estimated encoder
                myEncoderParameters.Param[0] = myEncoderParameter; // add the encoder to encoder parameters..

                //save the image
                string filePath = Imagepath; //providing the path
                FileStream gs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                original.Save(gs,myImageCodecInfo, myEncoderParameters); //saving the image as  if it is saving the image as it is

                // dispose the object
                original.Dispose();
                gs.Flush();
                gs.Close();
                filePath = null;
                gs.Dispose();
            }
            #endregion

        }


        /// <summary>
        /// Produces a thumbnail of exactly imgWidth x imgHeight, without preserving the aspect
        /// ratio, and then disposes img. The caller gets a new image and must not touch the one it
        /// passed in.
        /// </summary>
        public Image AutoSizeImg(int imgWidth, int imgHeight, Image img)
        {
            Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            Image myThumbnail = img.GetThumbnailImage(imgWidth, imgHeight,
                new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);
            myCallback = null;
            img.Dispose();
            return myThumbnail;
        }

        /// <summary>
        /// Serves as the abort callback for GetThumbnailImage. It always returns false, so
        /// thumbnail creation is never aborted.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Only Bitmap instances can be cropped, and any other image raises ArgumentException. The
        /// copy keeps the source pixel format.
        /// </summary>
        public Image Crop(Image image, Rectangle selection)
        {
            Bitmap bmp = image as Bitmap;
            Bitmap cropBmp = null;
            // Check if it is a bitmap:
            if (bmp == null)
                throw new ArgumentException("Photo not present");

            // Crop the image:
            try
            {
                // If Clone throws, for example for a selection that does not fit the image, the
                // uncropped source bitmap itself is returned.
                cropBmp = bmp.Clone(selection, bmp.PixelFormat);
            }
            catch
            {
                return bmp;
            }

            return cropBmp;

        }

        /// <summary>
        /// Deletes every file, but no subfolders, in StartupPath\Temp. A single try wraps the whole
        /// loop, so a missing folder or a locked file silently stops the loop, and the remaining
        /// files are left in place.
        /// </summary>
        public void deleteTemporaryFiles()
        {
            try
            {
                #region delete_temp_files
                DirectoryInfo DI = new DirectoryInfo(Application.StartupPath + "\\Temp\\");
                FileInfo[] DIfiles = DI.GetFiles();
                if (DIfiles.Length > 0)
                {
                    foreach (FileInfo FI in DIfiles)
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\" + FI.Name);
                    }
                }
                #endregion
            }
            catch { }
        }

        //resize the image
        public Bitmap ResizeImage(int width, int height,Image image)
        {
            // Stretches the image to exactly width x height on a new bitmap with the default 32bpp
            // ARGB format. Unlike ZoomWithResolution, it does not copy the DPI. The using block
            // disposes the Graphics object, and the caller owns the returned bitmap.
            var destImage = new Bitmap(width, height);

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(image, 0, 0, destImage.Width, destImage.Height);
            }

            return destImage;
        }

        //delete the web cam image
        public void deleteTemporaryWebCamFiles()
        {
            // This cleanup puts a try around each file, so a locked file is skipped and the rest
            // are still deleted. The outer try only guards listing the folder, for example when it
            // does not exist.
            try
            {
                #region delete_temp_files
                DirectoryInfo DI = new DirectoryInfo(Application.StartupPath + "\\TempWebcamImage\\");
                FileInfo[] DIfiles = DI.GetFiles();
                if (DIfiles.Length > 0)
                {
                    foreach (FileInfo FI in DIfiles)
                    {
                        try
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\TempWebcamImage\\" + FI.Name);
                        }
                        catch { }
                    }
                }
                #endregion
            }
            catch { }                     
        }

        /// <summary>
        /// Static, so it can be called without an instance, as checkDuplicate does. File.OpenRead
        /// throws if the path does not exist.
        /// </summary>
        public static Bitmap LoadBitmap(string path)
        {
            // GDI+ keeps the file open for as long as a Bitmap built from it is alive. Copying
            // into a new Bitmap and disposing the first one releases the file while the copy stays
            // usable. The copy is 32bpp ARGB.
            using (var stream = File.OpenRead(path))
            using (var bmpTemp = new Bitmap(stream))
            {
                return new Bitmap(bmpTemp);
            }
        }

        /// <summary>
        /// Result of checkExposer, chosen from the bright-minus-dark histogram difference.
        /// </summary>
        public enum CheckExposer
        {
            ceOverExposed,
            ceProperlyExposed,
            ceUnderExposed
        }

        /// <summary>
        /// Result of checkOverlay. coBlue is returned for the bucket of bright pixels where neither
        /// red nor green is dominant.
        /// </summary>
        public enum CheckOverlay
        {
            coRed, coBlue, coGreen, coColor, coBlackAndWhite, coNo
        }

        /// <summary>
        /// Result of checkBackground and checkBackgroundold, based on summed corner-pixel
        /// differences.
        /// </summary>
        public enum CheckBackGround
        {
            cbBgNotClear, cbBgClear
        }
    }
}
