/*
 * Represents a captured fingerprint with typed values: an int finger id, a DateTime capture time
 * and bool flags for attendance use and upload state. Code in any assembly can read every property
 * and set the id, finger name, data and capture date. The two flags can be changed only from
 * inside this assembly or through the full constructor. The parameterless constructor gives empty
 * strings and false flags, while the other one stores its arguments as given.
 */
using System;

namespace DalveLor
{
    public class FingerprintData
    {
        int fingerId;
        string finger;
        string fpData;
        DateTime captureDate;
        /// <summary>
        /// Unlike the int flags in the string-dated record classes, these two flags are true bools.
        /// </summary>
        bool isUsedForAttendance;
        bool isUploaded;

        public int FingerId
        {
            get
            {
                return fingerId;
            }

            set
            {
                fingerId = value;
            }
        }

        public string Finger
        {
            get
            {
                return finger;
            }

            set
            {
                finger = value;
            }
        }

        public string FpData
        {
            get
            {
                return fpData;
            }

            set
            {
                fpData = value;
            }
        }

        public DateTime CaptureDate
        {
            get
            {
                return captureDate;
            }

            set
            {
                captureDate = value;
            }
        }

        public bool IsUsedForAttendance
        {
            get
            {
                return isUsedForAttendance;
            }

            // The internal setter lets other assemblies read this flag, but there they can only
            // choose its value by constructing a new instance.
            internal set
            {
                isUsedForAttendance = value;
            }
        }

        public bool IsUploaded
        {
            get
            {
                return isUploaded;
            }

            internal set
            {
                isUploaded = value;
            }
        }

        /// <summary>
        /// fingerId stays 0 and captureDate stays DateTime.MinValue, because neither is assigned
        /// here, while the strings become empty rather than null.
        /// </summary>
        public FingerprintData()
        {
            finger = "";
            fpData = "";
            isUsedForAttendance = false;
            isUploaded = false;
        }

        /// <summary>
        /// The finger name comes before its id, the reverse of the field order. No argument is
        /// checked, so a null finger or fpData is stored as is.
        /// </summary>
        public FingerprintData(string finger, int fingerId, string fpData, DateTime captureDate, bool isUsedForAttendance, bool isUploaded)
        {
            this.finger = finger;
            this.fingerId = fingerId;
            this.fpData = fpData;
            this.captureDate = captureDate;
            this.isUsedForAttendance = isUsedForAttendance;
            this.isUploaded = isUploaded;
        }        
    }
}
