// Stand-in for the fingerprint scanners' glass, shared by the NITGEN and MFS100 stand-ins. The
// finger on the glass is the image file named by FINGERPRINT_IMAGE: each write of that file is
// one placement, lifted once a capture (or a template from a frame) has taken it. Both scanners
// make one template format from the image's pixels, so a finger enrolled on one is recognised on
// the other.
using System;
using System.Drawing;
using System.IO;

namespace DalveLor.Scanners
{
    static class FingerGlass
    {
        public const int Width = 316, Height = 354;
        /// <summary>Scores at or above this are the same finger.</summary>
        public const int MatchScore = 15000;
        const int Grid = 16;

        static DateTime lifted;

        static string ImagePath { get { return Environment.GetEnvironmentVariable("FINGERPRINT_IMAGE"); } }

        /// <summary>A scanner is attached while FINGERPRINT_IMAGE names its glass.</summary>
        public static bool Connected { get { return !string.IsNullOrEmpty(ImagePath); } }

        public static bool IsPresent
        {
            get
            {
                string path = ImagePath;
                return !string.IsNullOrEmpty(path) && File.Exists(path) && File.GetLastWriteTimeUtc(path) != lifted;
            }
        }

        /// <summary>The placed finger as an 8-bit grey frame; a blank frame with no finger, or while its file is still being written.</summary>
        public static byte[] Frame()
        {
            if (!IsPresent) return Blank();
            byte[] frame = new byte[Width * Height];
            try
            {
                using (Stream stream = File.OpenRead(ImagePath))
                using (Bitmap image = new Bitmap(stream))
                using (Bitmap scaled = new Bitmap(image, Width, Height))
                    for (int y = 0; y < Height; y++)
                        for (int x = 0; x < Width; x++)
                        {
                            Color c = scaled.GetPixel(x, y);
                            frame[y * Width + x] = (byte)((c.R * 30 + c.G * 59 + c.B * 11) / 100);
                        }
            }
            catch (Exception) { return Blank(); }
            return frame;
        }

        static byte[] Blank()
        {
            byte[] frame = new byte[Width * Height];
            for (int i = 0; i < frame.Length; i++) frame[i] = 255;
            return frame;
        }

        /// <summary>Takes the placed finger: it counts as lifted until the file is written again.</summary>
        public static void Lift()
        {
            if (IsPresent) lifted = File.GetLastWriteTimeUtc(ImagePath);
        }

        /// <summary>0 to 100 from the frame's contrast; a blank frame is 0.</summary>
        public static int Quality(byte[] frame)
        {
            double mean = 0, variance = 0;
            foreach (byte b in frame) mean += b;
            mean /= frame.Length;
            foreach (byte b in frame) variance += (b - mean) * (b - mean);
            return (int)Math.Min(100, Math.Sqrt(variance / frame.Length) * 100 / 48);
        }

        /// <summary>A template: its own length (4 bytes) and the mean grey of each grid cell.</summary>
        public static byte[] Template(byte[] frame)
        {
            byte[] template = new byte[4 + Grid * Grid];
            BitConverter.GetBytes(template.Length).CopyTo(template, 0);
            for (int gy = 0; gy < Grid; gy++)
                for (int gx = 0; gx < Grid; gx++)
                {
                    long sum = 0; int count = 0;
                    for (int y = gy * Height / Grid; y < (gy + 1) * Height / Grid; y++)
                        for (int x = gx * Width / Grid; x < (gx + 1) * Width / Grid; x++) { sum += frame[y * Width + x]; count++; }
                    template[4 + gy * Grid + gx] = (byte)(sum / count);
                }
            return template;
        }

        /// <summary>The length a template gives itself, or -1 when it is no template.</summary>
        public static int Length(byte[] template)
        {
            if (template == null || template.Length < 4) return -1;
            int length = BitConverter.ToInt32(template, 0);
            return length == 4 + Grid * Grid && length <= template.Length ? length : -1;
        }

        /// <summary>30000 for the same cells, falling by 1000 for each grey level of mean difference.</summary>
        public static int Score(byte[] probe, byte[] gallery)
        {
            if (Length(probe) < 0 || Length(gallery) < 0) return 0;
            double difference = 0;
            for (int i = 4; i < Length(probe); i++) difference += Math.Abs(probe[i] - gallery[i]);
            difference /= Grid * Grid;
            return (int)Math.Max(0, 30000 - difference * 1000);
        }
    }
}
