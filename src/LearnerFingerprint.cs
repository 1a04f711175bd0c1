/*
 * Holds one learner's identity fields together with a dictionary of fingerprint records; the
 * properties wrap private fields without any validation.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace DalveLor
{
    public class LearnerFingerprint
    {

        private int learnerId ;
        private string learnerName;
        private string learnerCode;
        private string formNo;

        /// <summary>
        /// Public field rather than a property, so callers may replace or fill the dictionary
        /// directly.
        /// </summary>
        public Dictionary<string, FingerprintData> fingerprintData;

        public int LearnerId
        {
            get { return learnerId; }
            set { learnerId = value; }
        }

        public string LearnerName
        {
            get { return learnerName; }
            set { learnerName = value; }
        }

        public string LearnerCode
        {
            get { return learnerCode; }
            set { learnerCode = value; }
        }

        public string FormNo
        {
            get { return formNo; }
            set { formNo = value; }
        }

        


        /// <summary>
        /// Text fields start as empty strings instead of null and the dictionary starts empty;
        /// learnerId keeps its default of 0.
        /// </summary>
        public LearnerFingerprint()
        {
            this.fingerprintData = new Dictionary<string, FingerprintData>();
            this.learnerName = "";
            this.learnerCode = "";
            this.formNo = "";
        }
      
    }
}
