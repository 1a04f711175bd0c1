// Stand-in for NITGEN's NBioBSP scanner SDK: a plain device stand-in over FingerGlass, with only
// the types and calls the program makes. It loads only when its native driver file, the one
// FrmDownloadFile saves for this process's pointer size, is in the program's folder. A capture
// waits for a placed finger of the enrolment image quality set through SetInitInfo; templates are
// the format FingerGlass makes, exported and imported as they are.
using System;
using System.IO;
using System.Threading;
using DalveLor.Scanners;

namespace NITGEN.SDK.NBioBSP
{
    public class NBioAPI : IDisposable
    {
        static bool opened;
        uint enrollImageQuality = 50;

        public NBioAPI()
        {
            string driver = "NBioBSP" + IntPtr.Size * 8 + ".dll";
            if (!File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, driver)))
                throw new DllNotFoundException("Unable to load DLL '" + driver + "'.");
        }

        public class Error
        {
            public const uint NONE = 0;
            public const uint DEVICE_ALREADY_OPENED = 260;
            internal const uint DEVICE_NOT_OPENED = 261;
            internal const uint CAPTURE_TIMEOUT = 516;
            internal const uint INVALID_DATA = 517;

            public static string GetErrorDescription(uint code)
            {
                switch (code)
                {
                    case NONE: return "No error";
                    case DEVICE_ALREADY_OPENED: return "Device already opened";
                    case DEVICE_NOT_OPENED: return "Device not opened";
                    case CAPTURE_TIMEOUT: return "Capture timed out";
                    case INVALID_DATA: return "Invalid fingerprint data";
                    default: return "Unknown error";
                }
            }
        }

        public class Type
        {
            public class HFIR : IDisposable
            {
                internal byte[] Template;
                internal byte[] Image;

                /// <summary>
                /// Disposing does nothing in this stub; the SDK's HFIR frees the native FIR handle
                /// it holds.
                /// </summary>
                public void Dispose() { }
            }

            public class FIR_PAYLOAD { }

            public class INIT_INFO_0
            {
                public uint EnrollImageQuality;
            }

            public struct DEVICE_INFO_EX
            {
                public short NameID;
                public short Instance;
                public string Name;
            }

            public static class DEVICE_ID
            {
                public const short AUTO = 255;
            }

            public enum FIR_PURPOSE { VERIFY = 1, AUDIT = 0x40 }

            [Flags]
            public enum WINDOW_STYLE : uint { POPUP = 0, INVISIBLE = 1, NO_FPIMG = 0x10000, NO_WELCOME = 0x40000, NO_TOPMOST = 0x80000 }

            [Flags]
            public enum MINCONV_DATA_TYPE { MINCONV_TYPE_ANSI = 1, ANSI378 = 2, ISO = 4, ISO_HEADER = 8, ISO_RECORD_TYPE = 16 }

            public class WINDOW_OPTION
            {
                public uint WindowStyle;
                public IntPtr FingerWnd;
                public WINDOW_OPTION_2 Option2;
            }

            public class WINDOW_OPTION_2
            {
                public byte[] FPForeColor;
                public byte[] FPBackColor;
                public byte[] DisableFingerForEnroll;

                public WINDOW_OPTION_2()
                {
                    FPForeColor = new byte[3];
                    FPBackColor = new byte[3];
                    DisableFingerForEnroll = new byte[10];
                }
            }
        }

        public class Export
        {
            public Export(NBioAPI api) { }

            public class ExportTemplate { public byte[] Data; }
            public class ExportFinger { public ExportTemplate[] Template; }
            public class AuditImage { public byte[] Data; }
            public class AuditFinger { public AuditImage[] Image; }

            public class EXPORT_DATA
            {
                public byte FingerNum;
                public byte SamplesPerFinger;
                public ExportFinger[] FingerData;
            }

            public class EXPORT_AUDIT_DATA
            {
                public uint ImageWidth;
                public uint ImageHeight;
                public byte FingerNum;
                public byte SamplesPerFinger;
                public AuditFinger[] AuditData;
            }

            public uint NBioBSPToFDx(Type.HFIR fir, out EXPORT_DATA data, Type.MINCONV_DATA_TYPE type)
            {
                data = null;
                // The conversion type is ignored in this stub, where the SDK converts the FIR to
                // the ANSI or ISO minutiae format that type selects.
                if (fir == null || FingerGlass.Length(fir.Template) < 0) return Error.INVALID_DATA;
                data = new EXPORT_DATA
                {
                    FingerNum = 1,
                    SamplesPerFinger = 1,
                    FingerData = new[] { new ExportFinger { Template = new[] { new ExportTemplate { Data = fir.Template } } } }
                };
                return Error.NONE;
            }

            public uint FDxToNBioBSPEx(byte[] data, uint size, Type.MINCONV_DATA_TYPE type, Type.FIR_PURPOSE purpose, out Type.HFIR fir)
            {
                fir = null;
                // The type and purpose are ignored in this stub, where the SDK parses the bytes as
                // the chosen ANSI or ISO format and builds a new FIR from them.
                if (FingerGlass.Length(data) != size) return Error.INVALID_DATA;
                fir = new Type.HFIR { Template = data };
                return Error.NONE;
            }

            public uint NBioBSPToImage(Type.HFIR audit, out EXPORT_AUDIT_DATA data)
            {
                data = null;
                if (audit == null || audit.Image == null) return Error.INVALID_DATA;
                data = new EXPORT_AUDIT_DATA
                {
                    ImageWidth = FingerGlass.Width,
                    ImageHeight = FingerGlass.Height,
                    FingerNum = 1,
                    SamplesPerFinger = 1,
                    AuditData = new[] { new AuditFinger { Image = new[] { new AuditImage { Data = audit.Image } } } }
                };
                return Error.NONE;
            }
        }

        public void Dispose() { }

        public uint GetInitInfo(out Type.INIT_INFO_0 info)
        {
            info = new Type.INIT_INFO_0 { EnrollImageQuality = enrollImageQuality };
            return Error.NONE;
        }

        public uint SetInitInfo(Type.INIT_INFO_0 info)
        {
            enrollImageQuality = info.EnrollImageQuality;
            return Error.NONE;
        }

        public uint EnumerateDevice(out uint count, out short[] ids, out Type.DEVICE_INFO_EX[] infos)
        {
            bool connected = FingerGlass.Connected;
            count = connected ? 1u : 0u;
            ids = connected ? new short[] { 1 } : new short[0];
            infos = connected ? new[] { new Type.DEVICE_INFO_EX { NameID = 1, Instance = 0, Name = "Fingerprint scanner (stand-in)" } } : new Type.DEVICE_INFO_EX[0];
            return Error.NONE;
        }

        public uint OpenDevice(short id)
        {
            // The id is ignored in this stub, where the SDK opens the device the id names, or the
            // first one found for AUTO.
            if (opened) return Error.DEVICE_ALREADY_OPENED;
            opened = true;
            return Error.NONE;
        }

        public uint CloseDevice(short id)
        {
            opened = false;
            return Error.NONE;
        }

        public uint CheckFinger(out bool present)
        {
            present = opened && FingerGlass.IsPresent;
            return opened ? Error.NONE : Error.DEVICE_NOT_OPENED;
        }

        public uint Capture(out Type.HFIR fir, int timeout, Type.WINDOW_OPTION option)
        {
            return Capture(Type.FIR_PURPOSE.VERIFY, out fir, timeout, null, option);
        }

        /// <summary>Waits up to timeout ms for a placed finger of the enrolment image quality and takes it; an audit FIR also gets its image.</summary>
        public uint Capture(Type.FIR_PURPOSE purpose, out Type.HFIR fir, int timeout, Type.HFIR audit, Type.WINDOW_OPTION option)
        {
            fir = null;
            if (!opened) return Error.DEVICE_NOT_OPENED;
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            byte[] frame;
            // The window option is ignored in this stub and no capture window appears, while the
            // SDK's Capture shows its own window unless the style makes it invisible.
            while (FingerGlass.Quality(frame = FingerGlass.Frame()) < Math.Max(1, enrollImageQuality))
            {
                if (DateTime.Now >= end) return Error.CAPTURE_TIMEOUT;
                Thread.Sleep(50);
            }
            FingerGlass.Lift();
            fir = new Type.HFIR { Template = FingerGlass.Template(frame) };
            if (audit != null) audit.Image = frame;
            return Error.NONE;
        }

        public uint VerifyMatch(Type.HFIR probe, Type.HFIR stored, out bool matched, Type.FIR_PAYLOAD payload)
        {
            matched = probe != null && stored != null && FingerGlass.Score(probe.Template, stored.Template) >= FingerGlass.MatchScore;
            return Error.NONE;
        }
    }
}
