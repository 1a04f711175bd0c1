/*
 * Holds one fingerprint record tied to a learner as a plain mutable property bag with no logic or
 * validation. It carries every field of the employee fingerprint record. It adds its own record
 * id, a form number, a finger tag, a course id, a path key and a force-download value. Each
 * property passes straight through to its backing field, so unset strings read as null and unset
 * numbers as 0.
 */
namespace DalveLor
{
    class LearnerFPDetails
    {
        #region declaration

            /// <summary>
            /// This id is separate from _learnerId and _fingerId, and nothing here ties the three
            /// together or keeps them consistent.
            /// </summary>
            long _learnerFingerId;
            long _learnerId;
            string _formNo;
            long _fingerId;
            /// <summary>
            /// The tag is a string while _fingerId is a long, and the class never checks that the
            /// two agree.
            /// </summary>
            string _fingerTag;
            string _fpData;
            /// <summary>
            /// Dates are strings here but DateTime in FingerprintData, so moving values between the
            /// two means parsing or formatting them in the caller.
            /// </summary>
            string _captureDate;
            /// <summary>
            /// These two are ints where FingerprintData uses bools, so a conversion has to decide
            /// how each integer maps to true or false.
            /// </summary>
            int _usedForAttendance;
            int _uploaded;
            string _uploadDate;
            string _pathKey;
            string _personRole;
            long _courseId;
            long _batchId;
            long _centerId;
            /// <summary>
            /// Another int with no range rule here, so any integer value is stored.
            /// </summary>
            int _forceDownload;
            string _fpImage;

        #endregion

        #region properties

            public long learnerFingerId
            {
                get { return _learnerFingerId; }
                set { _learnerFingerId = value; }
            }

            public long learnerId
            {
                get { return _learnerId; }
                set { _learnerId = value; }
            }

            public string formNo
            {
                get { return _formNo; }
                set { _formNo = value; }
            }

            public long fingerId
            {
                get { return _fingerId; }
                set { _fingerId = value; }
            }

            public string fingerTag
            {
                get { return _fingerTag; }
                set { _fingerTag = value; }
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

            public string pathKey
            {
                get { return _pathKey; }
                set { _pathKey = value; }
            }

            public string personRole
            {
                get { return _personRole; }
                set { _personRole = value; }
            }

            public long courseId
            {
                get { return _courseId; }
                set { _courseId = value; }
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

            /// <summary>
            /// The getter and setter add nothing beyond the field, so a value of 0 and a never-set
            /// value look the same.
            /// </summary>
            public int forceDownload
            {
                get { return _forceDownload; }
                set { _forceDownload = value; }
            }

            /// <summary>
            /// As with fpData, the image string is stored exactly as set, with no check on its
            /// content or length.
            /// </summary>
            public string fpImage
            {
                get { return _fpImage; }
                set { _fpImage = value; }
            }
        #endregion

    }
}
