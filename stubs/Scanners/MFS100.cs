// Stand-in for Mantra's MFS100 scanner wrapper: a plain device stand-in over FingerGlass, with
// only the calls the program makes. Frames are 8-bit grey, 316 x 354; templates carry their own
// length; a score of 15000 or more is a match.
using System;
using System.Runtime.InteropServices;
using DalveLor.Scanners;

namespace MFS100Sample
{
    public static class NativeMethods
    {
        const int NotInitialized = -1, NoTemplate = -2, NoDevice = -3;
        const string Serial = "MFS0001";
        static bool initialized, scanning;

        public static int MFS100DeviceConnected() { return FingerGlass.Connected ? 0 : NoDevice; }

        public static int MFS100Init(IntPtr serial)
        {
            if (!FingerGlass.Connected) return NoDevice;
            Marshal.Copy(System.Text.Encoding.ASCII.GetBytes(Serial), 0, serial, 7);
            initialized = true;
            return 0;
        }

        public static int MFS100Uninit() { initialized = scanning = false; return 0; }
        public static int MFS100GetHeight() { return FingerGlass.Height; }
        public static int MFS100GetWidth() { return FingerGlass.Width; }

        public static int MFS100StartXcan()
        {
            if (!initialized) return NotInitialized;
            scanning = true;
            return 0;
        }

        public static int MFS100StopXcan() { scanning = false; return 0; }

        public static int MFS100GetFrame(IntPtr frame)
        {
            if (!initialized || !scanning) return NotInitialized;
            byte[] pixels = FingerGlass.Frame();
            Marshal.Copy(pixels, 0, frame, pixels.Length);
            return 0;
        }

        public static int MFS100GetQuality(IntPtr frame, ref int quality, ref int nfiq, ref int isoQuality)
        {
            quality = FingerGlass.Quality(Read(frame, FingerGlass.Width * FingerGlass.Height));
            // NFIQ here is only 1 or 5, set by the contrast score crossing 55, while real NFIQ
            // grades an image 1 (best) to 5 from its ridge features.
            nfiq = quality >= 55 ? 1 : 5;
            isoQuality = quality;
            return 0;
        }

        /// <summary>Takes a template from the frame; the finger then counts as lifted.</summary>
        public static int MFS100ExtractISOTemplate(IntPtr frame, IntPtr template, ref int length)
        {
            byte[] pixels = Read(frame, FingerGlass.Width * FingerGlass.Height);
            if (FingerGlass.Quality(pixels) == 0) return NoTemplate;
            // The template is the grid of cell means behind a length field, not an ISO/IEC 19794-2
            // minutiae record, so it compares only with templates made by this stub.
            byte[] made = FingerGlass.Template(pixels);
            Marshal.Copy(made, 0, template, made.Length);
            length = made.Length;
            FingerGlass.Lift();
            return 0;
        }

        public static int MFS100MatchISO(IntPtr probe, IntPtr gallery, int maxRotation, ref int score)
        {
            byte[] p = ReadTemplate(probe), g = ReadTemplate(gallery);
            if (p == null || g == null) return NoTemplate;
            score = FingerGlass.Score(p, g);
            return 0;
        }

        public static string GetErrorMsg(int code)
        {
            switch (code)
            {
                case 0: return "Success";
                case NotInitialized: return "Device not initialized or not capturing";
                case NoTemplate: return "Invalid template or no finger";
                case NoDevice: return "No device connected";
                default: return "Unknown error " + code;
            }
        }

        static byte[] Read(IntPtr source, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy(source, bytes, 0, length);
            return bytes;
        }

        // A template's length comes from its own first bytes.
        static byte[] ReadTemplate(IntPtr source)
        {
            if (source == IntPtr.Zero) return null;
            int length = Marshal.ReadInt32(source);
            if (length < 4 || length > 1566) return null;
            byte[] template = Read(source, length);
            return FingerGlass.Length(template) < 0 ? null : template;
        }
    }
}
