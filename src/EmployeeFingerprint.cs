/*
 * Holds one employee's id, name, gender and a string-keyed set of FingerprintData. A static query
 * lists every employee in efemployeemaster with the number of fingerprint rows recorded for them
 * in the employee role, read through the shared Program.MSAccessCon OleDb connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DalveLor
{
    public class EmployeeFingerprint
    {
        private int employeeId;
        private string employeeName;
        private string gender;
        public Dictionary<string, FingerprintData> fingerprintData;

        public int EmployeeId
        {
            get
            {
                return employeeId;
            }
            set
            {
                employeeId = value;
            }
        }

        public string EmployeeName
        {
            get
            {
                return employeeName;
            }
            set
            {
                employeeName = value;
            }
        }

        public string Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
            }
        }

        public EmployeeFingerprint()
        {
            // The dictionary exists from construction, so callers can add entries without a null
            // check.
            fingerprintData = new Dictionary<string, FingerprintData>();

            employeeName = "";
            gender = "";
        }        

        #region to get the data from the master table function
        public static DataTable GetEmployeesForFingerprintEnrollment()
        {
            DataTable dt = new DataTable();
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT efemployeemaster.pklemployeeid, efemployeemaster.vsName, efemployeemaster.vsgender, " +
                    "COUNT(eflearnerfingerdtls.pklLearnerFingerId) AS vsEnrolled FROM efemployeemaster ", Program.MSAccessCon);
                // The role test sits in the ON clause so the LEFT JOIN keeps employees with no
                // matching rows, giving them a count of 0. ORDER BY 4 sorts on that count, then by
                // name.
                cmd.CommandText += "LEFT JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND " +
                    "eflearnerfingerdtls.vsPersonRole = @vsPersonRole) GROUP BY efemployeemaster.pklemployeeid, " +
                    "efemployeemaster.vsName, efemployeemaster.vsgender ORDER BY 4, efemployeemaster.vsName";
                // OleDb binds parameters by position rather than by name, so this one value fills
                // the single placeholder in the query.
                cmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());

                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }
        #endregion
        
    }
}
