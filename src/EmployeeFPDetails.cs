/*
 * Holds one fingerprint record for a person as a plain mutable property bag, with no logic,
 * validation or defaults beyond the language's own, so string fields start as null and numeric
 * fields as 0. Every property reads and writes its own backing field directly, so callers can fill
 * an instance field by field in any order.
 */
namespace DalveLor
{
    class EmployeeFPDetails
    {
        #region declaration

            /// <summary>
            /// Identifier fields are long, and an unset one stays 0, which the class does not tell
            /// apart from a real id of 0.
            /// </summary>
            long _learnerId;

            long _fingerId;

            string _fpData;

            /// <summary>
            /// Capture and upload dates are kept as strings, so no format or parsing is enforced
            /// here, and whatever text is set comes back unchanged.
            /// </summary>
            string _captureDate;
             
            /// <summary>
            /// This and _uploaded are ints rather than bools, so any integer is accepted, and
            /// nothing here limits them to particular values.
            /// </summary>
            int _usedForAttendance;

            int _uploaded;

            string _uploadDate;

            string _personRole;

            long _batchId;

            long _centerId;

            /// <summary>
            /// Like _fpData, this is plain string storage with no size or encoding check.
            /// </summary>
            string _fpImage;
    
        #endregion

        #region properties

            public long learnerId
            {
                get { return _learnerId; }
                set { _learnerId = value; } 
            }

            public long fingerId
            {
                get { return _fingerId; }
                set { _fingerId = value; }
            }

            public string fpData
            {
                get { return _fpData; }
                set { _fpData = value; }
            }

            public string captureDate
            {
                get { return _captureDate; }
                set { _captureDate = value; }
            }

            public int usedForAttendance
            {
                get { return _usedForAttendance; }
                set { _usedForAttendance = value; }
            }

            public int uploaded
            {
                get { return _uploaded; }
                set { _uploaded = value; }
            }

            public string uploadDate
            {
                get { return _uploadDate; }
                set { _uploadDate = value; }
            }

            public string personRole
            {
                get { return _personRole; }
                set { _personRole = value; }
            }
             
            public long batchId
            {
                get { return _batchId; }
                set { _batchId = value; }
            }

            public long centerId
            {
                get { return _centerId; }
                set { _centerId = value; }
            }

            public string fpImage
            {
                get { return _fpImage; }
                set { _fpImage = value; }
            }
            #endregion
    }

}
