using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DalveLor.Tests
{
    /// <summary>Places a finger on the scanners' glass: writes the image file named by FINGERPRINT_IMAGE.</summary>
    static class Finger
    {
        static readonly string File = Path.Combine(Path.GetTempPath(), "finger-" + Guid.NewGuid().ToString("N") + ".png");

        static Finger() { Environment.SetEnvironmentVariable("FINGERPRINT_IMAGE", File); }

        /// <summary>One finger's print: coarse grey blocks from its number, so other fingers differ; a lower contrast is fainter.</summary>
        public static void Place(int finger, int contrast = 256)
        {
            Random random = new Random(finger);
            using (Bitmap print = new Bitmap(316, 354))
            {
                using (Graphics g = Graphics.FromImage(print))
                    for (int y = 0; y < 354; y += 22)
                        for (int x = 0; x < 316; x += 20)
                            using (Brush brush = new SolidBrush(Color.FromArgb(255, 255 - random.Next(contrast), 255 - random.Next(contrast), 255 - random.Next(contrast))))
                                g.FillRectangle(brush, x, y, 20, 22);
                print.Save(File + ".new", ImageFormat.Png);
            }
            // Whole at once, even while a scanner reads the glass from another thread.
            System.IO.File.SetLastWriteTimeUtc(File + ".new", DateTime.UtcNow.AddSeconds(finger));
            System.IO.File.Delete(File);
            System.IO.File.Move(File + ".new", File);
        }

        public static void Lift() { System.IO.File.Delete(File); }
    }
}
