/*
 * Reads and writes the local Access database through OleDb, using the one shared connection
 * Program.MSAccessCon for every command. Most methods open and close that connection themselves,
 * either through Program.OpenConnection/CloseConnection or directly. Several methods close it in a
 * finally block, so a caller that opened it first finds it closed afterwards. The master-list
 * methods replace a whole table inside one transaction, taking values from an incoming DataTable
 * by column position. Fingerprint and attendance rows from learners and employees share the same
 * tables and are told apart by a role string taken from PersonType.ToString(). Attendance and
 * fingerprint rows are read out with bUploaded = false and are later flagged uploaded from result
 * tables passed back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>
    /// Has no fields, so every instance behaves the same. Every method acts on Program.MSAccessCon,
    /// so two calls running at once share the same connection and its open or closed state.
    /// </summary>
    public class GetMaster
    {
        public GetMaster()
        {

        }

        #region Get From Computer
        /// <summary>
        /// Reads all of efloginmaster and returns true when it has at least one row. Any row counts
        /// and its contents are not checked, so an empty table is the only case that returns false.
        /// </summary>
        public bool IsBizClientRegistered()
        {

            OleDbDataAdapter adapter = new OleDbDataAdapter("Select * From efloginmaster", Program.MSAccessCon);
            DataSet ds = new DataSet();
            // The connection is opened before Fill and closed after it. An exception from Fill
            // escapes before CloseConnection runs, so the connection is left open.
            Program.OpenConnection();
            adapter.Fill(ds);
            adapter.Dispose();
            Program.CloseConnection();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first table of the DataSet, which Fill creates holding every column of
        /// efloginmaster. It returns an empty table, not null, when there are no rows.
        /// </summary>
        public DataTable GetLoginMaster()
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter("Select * From efloginmaster", Program.MSAccessCon);
            DataSet ds = new DataSet();
            Program.OpenConnection();
            adapter.Fill(ds);
            adapter.Dispose();
            Program.CloseConnection();
            return ds.Tables[0];
        }

        public DataTable GetCourseMaster()
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter("Select * From efcoursemaster", Program.MSAccessCon);
            DataSet ds = new DataSet();
            Program.OpenConnection();
            adapter.Fill(ds);
            adapter.Dispose();
            Program.CloseConnection();
            return ds.Tables[0];
        }

        /// <summary>
        /// The query uses a positional "?" placeholder. OleDb binds parameters by order, so the
        /// empty parameter name does not matter. For example, courseId 3 returns the efbatchdtls
        /// rows whose fklCourseId is 3.
        /// </summary>
        public DataTable GetBatchMaster(int courseId)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter("Select * From efbatchdtls where fklCourseId=?", Program.MSAccessCon);
            adapter.SelectCommand.Parameters.AddWithValue("", courseId);
            DataSet ds = new DataSet();
            Program.OpenConnection();
            adapter.Fill(ds);
            adapter.Dispose();
            Program.CloseConnection();
            return ds.Tables[0];
        }
        #endregion

        #region Database Management Methods
        /// <summary>
        /// Only inserts, always with pklLearnerId 1. The center fields come from the first row of
        /// dtLogin, read from the columns centerCode, centerId, centerName, mobileNumber and email.
        /// An empty dtLogin makes Rows[0] throw, and like any other failure this returns false.
        /// </summary>
        public bool InsertUpdateLoginDetails(string userName, string pwd, DataTable dtLogin)
        {
            Program.OpenConnection();
            try
            {
                // OleDb ignores the @names and binds parameters by position, so the AddWithValue
                // calls below must stay in the same order as the VALUES list.
                OleDbCommand SqlCmd = new OleDbCommand("INSERT INTO efloginmaster (pklLoginId,vsLoginName,vsPassword,vsPartnerCode,pklCenterId,vsName,vsATCMobile,vsATCEmail) VALUES (@pklLoginId,@vsLoginName,@vsPassword,@vsPartnerCode,@pklCenterId,@vsName,@vsATCMobile,@vsATCEmail)");
                SqlCmd.Parameters.AddWithValue("@pklLoginId", 1);
                SqlCmd.Parameters.AddWithValue("@vsLoginName", userName);
                // Only a salted PBKDF2 hash of the password is kept: salt and hash, in Base64.
                byte[] salt = new byte[16];
                new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(salt);
                byte[] hash = new System.Security.Cryptography.Rfc2898DeriveBytes(pwd, salt, 10000, System.Security.Cryptography.HashAlgorithmName.SHA256).GetBytes(32);
                // The stored text is Base64(salt) + ":" + Base64(hash). The 16-byte salt gives 24
                // characters and the 32-byte hash gives 44, so the value is 69 characters long.
                // Checking a password means splitting on ':' and rerunning PBKDF2 with SHA256,
                // 10000 iterations and a 32-byte output on the decoded salt.
                SqlCmd.Parameters.AddWithValue("@vsPassword", Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash));
                SqlCmd.Parameters.AddWithValue("@vsPartnerCode", dtLogin.Rows[0]["centerCode"].ToString());
                // Convert.ToInt32 throws on DBNull or on non-numeric text. That exception lands in
                // the catch, and the method returns false.
                SqlCmd.Parameters.AddWithValue("@pklCenterId", Convert.ToInt32(dtLogin.Rows[0]["centerId"]));
                SqlCmd.Parameters.AddWithValue("@vsName", dtLogin.Rows[0]["centerName"].ToString());
                SqlCmd.Parameters.AddWithValue("@vsATCMobile", dtLogin.Rows[0]["mobileNumber"].ToString());
                SqlCmd.Parameters.AddWithValue("@vsATCEmail", dtLogin.Rows[0]["email"].ToString());
                // The command is built without a connection, so it is attached here. The
                // connection was already opened on entry, which ExecuteNonQuery requires.
                SqlCmd.Connection = Program.MSAccessCon;
                SqlCmd.ExecuteNonQuery();
            }
            catch { Program.CloseConnection(); return false; }
            finally
            { Program.CloseConnection(); }
            return true;
        }

        /// <summary>
        /// Replaces the whole of efcoursemaster: it deletes every row, then inserts each row of
        /// dtCourses, all inside one transaction. A failure rolls back to the old contents and
        /// returns false. An empty dtCourses skips both steps, so the table is untouched and the
        /// method returns true without calling Commit.
        /// </summary>
        public bool InsertUpdateCourseDetails(DataTable dtCourses)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            // BeginTransaction runs before the try. If it throws, the exception reaches the caller
            // instead of producing false, and the connection stays open.
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtCourses.Rows.Count > 0)
                {
                    // The delete shares the transaction with the inserts that follow, so a later
                    // insert failure also undoes the delete.
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efcoursemaster", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();

                    using (var command = new OleDbCommand("Insert Into efcoursemaster(pklCourseId,vsCourseName,lCourseDuration) values(@pklCourseId,@vsCourseName,@lCourseDuration)", Program.MSAccessCon))
                    {
                        // The source-column names here would only matter to a DataAdapter. Values
                        // are set by index in the loop below, so only the position of each
                        // parameter counts.
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@pklCourseId",OleDbType.Integer,4,"pklCourseId"),
                                               new OleDbParameter("@vsCourseName",OleDbType.VarChar,200,"vsCourseName"),
                                               new OleDbParameter("@lCourseDuration",OleDbType.Integer,4,"lCourseDuration")
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtCourses.Rows.Count; rows++)
                        {
                            // Cells map to parameters by position: column 0 to pklCourseId, 1 to
                            // vsCourseName and 2 to lCourseDuration. A row (5, "Basic", 120)
                            // therefore inserts course 5 named "Basic" with duration 120. A fourth
                            // column would index Parameters[3], which does not exist; that throws
                            // and rolls everything back.
                            for (int cols = 0; cols < dtCourses.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtCourses.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    // Commit runs only after every row has been inserted, so the table is never
                    // left half replaced.
                    MSAccessTran.Commit();

                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Replaces efBatchDtls in one transaction, in the same way as the course method. The five
        /// columns of dtBatches must come in this order: pklBatchId, vsBatchName, fklCourseId,
        /// dtStartDate, dtEndDate. InsertUpdateBatchWithShiftDetails rewrites the same table with
        /// two more columns, so whichever of the two runs last decides the contents.
        /// </summary>
        public bool InsertUpdateBatchDetails(DataTable dtBatches)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtBatches.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efBatchDtls", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();
                    using (var command = new OleDbCommand("Insert Into efBatchDtls(pklBatchId,vsBatchName,fklCourseId,dtStartDate,dtEndDate) values(@pklBatchId,@vsBatchName,@fklCourseId,@dtStartDate,@dtEndDate) ", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@pklBatchId",OleDbType.Integer,4,"pklBatchId"),
                                               new OleDbParameter("@vsBatchName",OleDbType.VarChar,200,"vsBatchName"),
                                               new OleDbParameter("@fklCourseId",OleDbType.Integer,4,"fklCourseId"),
                                               new OleDbParameter("@dtStartDate",OleDbType.Date),
                                               new OleDbParameter("@dtEndDate",OleDbType.Date)
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtBatches.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtBatches.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtBatches.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();
                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Replaces efCountryMaster with the rows of dtCountries. Column 0 must be countryId and
        /// column 1 countryName. A failure rolls back to the previous rows and returns false.
        /// </summary>
        public bool InsertUpdateCountries(DataTable dtCountries)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtCountries.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efCountryMaster", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();

                    using (var command = new OleDbCommand("Insert Into efCountryMaster(countryId,countryName) values(@countryId,@countryName)", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@countryId",OleDbType.Integer,4,"countryId"),
                                               new OleDbParameter("@countryName",OleDbType.VarChar,200,"countryName")
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtCountries.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtCountries.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtCountries.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();
                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;

        }

        /// <summary>
        /// Replaces efstatemaster with dtStates, whose columns are taken as state id, state name
        /// and country id in that order. Binding is positional, so the third value lands in
        /// fklCountryId whatever the parameter is called.
        /// </summary>
        public bool InsertUpdateStates(DataTable dtStates)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtStates.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efstatemaster", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();

                    using (var command = new OleDbCommand("Insert Into efstatemaster(pklStateId,vsStateName,fklCountryId) values(@pklStateId,@vsStateName,@fklCountryId)", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@pklStateId",OleDbType.Integer,4,"pklStateId"),
                                               new OleDbParameter("@vsStateName",OleDbType.VarChar,200,"vsStateName"),
                                               new OleDbParameter("@fklCountry",OleDbType.Integer,4,"fklCountry")
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtStates.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtStates.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtStates.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();

                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;

        }

        /// <summary>
        /// Replaces efDistrictMaster from dtDistricts. The columns are taken by position as id, dis
        /// and fklStateId, so column order matters more than column names.
        /// </summary>
        public bool InsertUpdateDistricts(DataTable dtDistricts)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtDistricts.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efDistrictMaster", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();

                    using (var command = new OleDbCommand("Insert Into efDistrictMaster(id,dis,fklStateId) values (@id,@dis,@fklStateId)", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@id",OleDbType.Integer,4,"id"),
                                               new OleDbParameter("@dis",OleDbType.VarChar,200,"dis"),
                                               new OleDbParameter("@fklStateId",OleDbType.Integer,4,"fklStateId")
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtDistricts.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtDistricts.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtDistricts.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();

                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Replaces efTalukaMaster from dtTalukas. The columns are taken by position as
        /// pklTalukaId, vsTaluka and fklDistrictId, all inside one transaction that is rolled back
        /// on any failure.
        /// </summary>
        public bool InsertUpdateTalukas(DataTable dtTalukas)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtTalukas.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efTalukaMaster", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();
                    using (var command = new OleDbCommand("Insert Into efTalukaMaster(pklTalukaId,vsTaluka,fklDistrictId) values(@pklTalukaId,@vsTaluka,@fklDistrictid)", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@pklTalukaId",OleDbType.Integer,4,"pklTalukaId"),
                                               new OleDbParameter("@vsTaluka",OleDbType.VarChar,200,"vsTaluka"),
                                               new OleDbParameter("@fklDistrictid",OleDbType.Integer,4,"fklDistrictid")
                                            };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtTalukas.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtTalukas.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtTalukas.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();

                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;
        }

        #endregion

        #region Get Data From Computer

        #region Learners
        /// <summary>
        /// Lists the learners of one batch whose code or certificate name starts with searchString.
        /// vsEnrolled is 'Yes' when at least one Learner-role fingerprint row exists. The role test
        /// sits in the LEFT JOIN's ON clause, so learners without fingerprints stay in the result;
        /// their COUNT of the null finger id is 0, which gives 'No'.
        /// </summary>
        public DataTable SearchLearners(string batchId, string searchString)
        {
            DataTable dtLearners = new DataTable();

            try
            {
                // ORDER BY 4 sorts on the vsEnrolled column, so 'No' rows come before 'Yes' rows,
                // and within each group the rows are sorted by certificate name.
                OleDbCommand SqlCmd = new OleDbCommand("SELECT eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName, IIF(COUNT(eflearnerfingerdtls.pklLearnerFingerId) <= 0, 'No', 'Yes') AS vsEnrolled, eflearnermaster.vsFormNo " +
                    "FROM ((eflearnermaster LEFT JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) " +
                    "INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId) " +
                    " WHERE eflearnercoursedtls.fklBatchId=@fklBatchId " +
                    " AND (eflearnermaster.vsLearnerCode LIKE @searchCode + '%' OR eflearnermaster.vsCertName LIKE @searchName + '%') " +
                    "GROUP BY eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName, eflearnermaster.vsFormNo " +
                    "ORDER BY 4, eflearnermaster.vsCertName", Program.MSAccessCon);
                // The four parameters are added in the order their placeholders appear in the SQL.
                // The same search text is added twice because each placeholder needs its own
                // positional value.
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                SqlCmd.Parameters.AddWithValue("@fklBatchId", batchId);
                // A null searchString becomes "", so LIKE '' + '%' matches every non-null code and
                // name and the whole batch is returned.
                SqlCmd.Parameters.AddWithValue("@searchCode", searchString ?? string.Empty);
                SqlCmd.Parameters.AddWithValue("@searchName", searchString ?? string.Empty);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                // Fill opens the connection when it is closed and closes it again afterwards, so
                // this method needs no explicit open or close.
                da.Fill(dtLearners);
            }
            catch
            {
                throw;
            }

            return dtLearners;
        }
        #endregion

        #region Finger Print
        /// <summary>
        /// Runs two separate statements with no transaction. First the int overload stores the
        /// template, sets bUploaded to FALSE and sets dtCaptureDate to NOW(). Then the update below
        /// applies uploadStatus, solarLearnerFingerId and uploadDate. The order matters: done the
        /// other way round, the first statement would reset bUploaded back to FALSE. If the second
        /// statement fails, the first one's changes remain.
        /// </summary>
        public int UpdateFingerprint(long learnerId, int fingerId, bool uploadStatus, int solarLearnerFingerId, DateTime uploadDate, string fpData, PersonType personType)
        {
            try
            {
                // learnerId is cast to int. Under the default unchecked context, a value above
                // Int32.MaxValue wraps to a negative number.
                UpdateFingerprint((int)learnerId, personType, new FingerprintData { FingerId = fingerId, FpData = fpData });
                OleDbCommand SqlCmd = new OleDbCommand("UPDATE eflearnerfingerdtls SET bUploaded = @bUploaded, lSolarLearnerFingerId = @lSolarLearnerFingerId, dtUploadDate = @dtUploadDate WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@bUploaded", uploadStatus);
                SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                // ToOADate stores the date as a double counting days from midnight on 30 Dec 1899,
                // so noon on 1 Jan 1900 becomes 2.5.
                SqlCmd.Parameters.AddWithValue("@dtUploadDate", uploadDate.ToOADate());
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", fingerId);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());

                // The inner call closed the connection in its own finally, so it has to be
                // reopened here before ExecuteNonQuery.
                if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                // The result is the number of rows matched. It is 0 when no row exists for this
                // learner, finger and role, because the statement only updates.
                int outcome = SqlCmd.ExecuteNonQuery();

                return outcome;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }
        /// <summary>
        /// Updates an existing fingerprint row only and returns 0 when none matches; AddFingerprint
        /// does the insert. Setting bUploaded to FALSE makes the row count as ReadyToUpload again.
        /// </summary>
        public int UpdateFingerprint(int learnerId, PersonType personType, FingerprintData fpData)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("UPDATE eflearnerfingerdtls SET vsFPData= @vsFPData, bUploaded = FALSE, dtCaptureDate = NOW() WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsFPData", fpData.FpData);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", fpData.FingerId);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());

                if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                int outcome = SqlCmd.ExecuteNonQuery();

                return outcome;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }
        /// <summary>
        /// Returns one row of three counts over Employee-role fingerprint rows, limited to
        /// employees who have more than one such row. COUNT skips nulls, so COUNT(IIf(cond,1,Null))
        /// counts only rows where cond holds. Example: employee A has 2 rows (one uploaded) and
        /// employee B has 1 row. B is dropped by HAVING &gt; 1, giving Enrolled 2, Uploaded 1,
        /// ReadyToUpload 1. Enrolled counts fingerprint rows, not people.
        /// </summary>
        public DataTable GetFingerprintUploadStatus()
        {
            DataTable dt = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT Count(eflearnerfingerdtls.fklLearnerId) AS Enrolled, Count(IIf(bUploaded=True,1,Null)) AS Uploaded, Count(IIf(bUploaded=False,1,Null)) AS ReadyToUpload " +
                        "FROM efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole) " +
                        "WHERE eflearnerfingerdtls.fklLearnerId IN (SELECT eflearnerfingerdtls.fklLearnerId FROM efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole) " +
                        "GROUP BY eflearnerfingerdtls.fklLearnerId HAVING COUNT(eflearnerfingerdtls.fklLearnerId) > 1)", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Builds the enrollment list of a batch in two parts: learners with exactly one
        /// fingerprint row first, then everyone else (zero rows, or two or more). Both queries skip
        /// learners whose vsLearnerCode is empty; a null code is also skipped, because null
        /// &lt;&gt; '' is not true. Here vsEnrolled is the numeric count, not the Yes/No text that
        /// SearchLearners returns.
        /// </summary>
        public DataTable GetLearnersForFingerprintEnrollment(int batchId)
        {
            try
            {
                DataTable dt = new DataTable();

                #region Get learners with 1 enrolled fingerprints
                // ORDER BY 4 sorts each part by its fingerprint count and then by certificate
                // name.
                OleDbCommand SqlCmd = new OleDbCommand(@"
                    SELECT eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName, COUNT(eflearnerfingerdtls.pklLearnerFingerId)  AS vsEnrolled, eflearnermaster.vsFormNo, eflearnermaster.solarLearnerId
                    FROM ((eflearnermaster LEFT JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) 
                    INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId)
                    WHERE (((eflearnermaster.vsLearnerCode)<> '') AND ((eflearnercoursedtls.fklBatchId)=@fklBatchId)) 
                    GROUP BY eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName, eflearnermaster.vsFormNo, eflearnermaster.solarLearnerId
                    HAVING COUNT(eflearnerfingerdtls.pklLearnerFingerId) = 1 ORDER BY 4, eflearnermaster.vsCertName
                "
                    ,
                    Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                SqlCmd.Parameters.AddWithValue("@fklBatchId", batchId);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
                #endregion

                #region Get learners with 0 enrolled fingerprints
                DataTable dt2 = new DataTable();
                OleDbCommand SqlCmd2 = new OleDbCommand(@"
                     SELECT eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName,   COUNT(eflearnerfingerdtls.pklLearnerFingerId)  AS vsEnrolled, eflearnermaster.vsFormNo, eflearnermaster.solarLearnerId
                     FROM ((eflearnermaster LEFT JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole))          
                     INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId)          
                     WHERE (((eflearnermaster.vsLearnerCode)<> '') AND ((eflearnercoursedtls.fklBatchId)=@fklBatchId))          
                     GROUP BY eflearnermaster.pklLearnerId, eflearnermaster.vsLearnerCode, eflearnermaster.vsCertName, eflearnermaster.vsFormNo, eflearnermaster.solarLearnerId           
                     HAVING COUNT(eflearnerfingerdtls.pklLearnerFingerId) <> 1 ORDER BY 4, eflearnermaster.vsCertName ",
                    Program.MSAccessCon);
                SqlCmd2.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                SqlCmd2.Parameters.AddWithValue("@fklBatchId", batchId);
                OleDbDataAdapter da2 = new OleDbDataAdapter(SqlCmd2);
                da2.Fill(dt2);
                // Tables filled this way have no primary key. Merge therefore appends the rows of
                // dt2 after those of dt instead of matching them, which keeps the one-fingerprint
                // learners at the top.
                dt.Merge(dt2);
                #endregion

                return dt;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves one Learner fingerprint row from dr, which must hold learnerId, fingerId, fpData,
        /// captureDate, usedForAttendance, uploaded, learnerFingerId and uploadDate. A count of 0
        /// for learner, finger and role leads to an insert; any other count leads to an update of
        /// every matching row. The count and the write are separate statements with no transaction.
        /// Both captureDate and uploadDate must hold dates, because Convert.ToDateTime throws on
        /// DBNull and the exception reaches the caller.
        /// </summary>
        public int SaveLearnerFpData(DataRow dr)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT Count(pklLearnerFingerId) FROM eflearnerfingerdtls WHERE fklLearnerId=@fklLearnerId AND fklFingerId=@fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());

                if (Program.MSAccessCon.State != ConnectionState.Open) Program.OpenConnection();

                int outcome = Convert.ToInt32(SqlCmd.ExecuteScalar());

                if (outcome == 0)
                {
                    SqlCmd = new OleDbCommand("INSERT INTO eflearnerfingerdtls (fklLearnerId, fklFingerId, vsFPData, dtCaptureDate, bUsedForAttendance, bUploaded, lSolarLearnerFingerId, dtUploadDate, vsPersonRole) VALUES(@fklLearnerId, @fklFingerId, @vsFPData, @dtCaptureDate, @bUsedForAttendance, @bUploaded, @lSolarLearnerFingerId, @dtUploadDate, @vsPersonRole)", Program.MSAccessCon);
                    SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                    SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                    SqlCmd.Parameters.AddWithValue("@vsFPData", dr["fpData"]);
                    SqlCmd.Parameters.AddWithValue("@dtCaptureDate", Convert.ToDateTime(dr["captureDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@bUsedForAttendance", dr["usedForAttendance"]);
                    SqlCmd.Parameters.AddWithValue("@bUploaded", dr["uploaded"]);
                    SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", dr["learnerFingerId"]);
                    SqlCmd.Parameters.AddWithValue("@dtUploadDate", Convert.ToDateTime(dr["uploadDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());

                    if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                    return SqlCmd.ExecuteNonQuery();
                }
                else
                {
                    // Binding is positional, so the SET values are added first and the WHERE
                    // values last, in the same order as their placeholders in the SQL.
                    SqlCmd = new OleDbCommand("UPDATE eflearnerfingerdtls SET vsFPData= @vsFPData, dtCaptureDate = @dtCaptureDate, bUsedForAttendance = @bUsedForAttendance, bUploaded = @bUploaded, lSolarLearnerFingerId = @lSolarLearnerFingerId, dtUploadDate = @dtUploadDate WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                    SqlCmd.Parameters.AddWithValue("@vsFPData", dr["fpData"]);
                    SqlCmd.Parameters.AddWithValue("@dtCaptureDate", Convert.ToDateTime(dr["captureDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@bUsedForAttendance", dr["usedForAttendance"]);
                    SqlCmd.Parameters.AddWithValue("@bUploaded", dr["uploaded"]);
                    SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", dr["learnerFingerId"]);
                    SqlCmd.Parameters.AddWithValue("@dtUploadDate", Convert.ToDateTime(dr["uploadDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                    SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                    SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());

                    if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                    return SqlCmd.ExecuteNonQuery();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The connection is closed even when the caller opened it, so a caller must reopen
                // it before its next command.
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }

        /// <summary>
        /// Runs the same statement as the second half of the long UpdateFingerprint overload but
        /// leaves vsFPData and dtCaptureDate alone. It returns the number of rows matched, which is
        /// 0 when no row has this learner, finger and role.
        /// </summary>
        public int UpdateFingerprintUploadStatus(long learnerId, int fingerId, bool uploadStatus, int solarLearnerFingerId, DateTime uploadDate, PersonType personType)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("UPDATE eflearnerfingerdtls SET bUploaded = @bUploaded, lSolarLearnerFingerId = @lSolarLearnerFingerId, dtUploadDate = @dtUploadDate WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@bUploaded", uploadStatus);
                SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                SqlCmd.Parameters.AddWithValue("@dtUploadDate", uploadDate.ToOADate());
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", fingerId);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());

                if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                int outcome = SqlCmd.ExecuteNonQuery();

                return outcome;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }

        /// <summary>
        /// Returns every row of effingermaster. The adapter opens and closes the connection itself
        /// when it finds it closed.
        /// </summary>
        public DataTable GetFingerPrintMaster()
        {
            DataTable dtFinger = new DataTable();
            OleDbCommand SqlCmd = new OleDbCommand("SELECT * FROM effingermaster", Program.MSAccessCon);

            OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
            da.Fill(dtFinger);

            return dtFinger;
        }

        /// <summary>
        /// The inner join returns only fingers that have a fingerprint row for this person and
        /// role, ordered by finger id. It returns an empty table for someone with no fingerprints.
        /// </summary>
        public DataTable GetFingersEnrolled(int pkLearnerId, PersonType personType)
        {
            DataTable dtFinger = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT effingermaster.pklFingerId, effingermaster.vsFingerName, effingermaster.vsFingerTag, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.dtCaptureDate, eflearnerfingerdtls.bUploaded, eflearnerfingerdtls.bUsedForAttendance " +
                                                                "FROM effingermaster INNER JOIN eflearnerfingerdtls ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId " +
                                                                "WHERE fklLearnerId = @fklLearnerId AND vsPersonRole = @vsPersonRole ORDER BY effingermaster.pklFingerId", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", pkLearnerId);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dtFinger);
            }
            catch
            {
                throw;
            }

            return dtFinger;
        }

        /// <summary>
        /// Looks up the finger id and name for a tag. The table is empty when the tag is unknown
        /// and has more than one row if several fingers share the tag.
        /// </summary>
        public DataTable GetFingerDetailsByTag(string fingerTag)
        {
            DataTable dtFinger = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT effingermaster.pklFingerId, effingermaster.vsFingerName FROM effingermaster WHERE effingermaster.vsFingerTag = @vsFingerTag", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsFingerTag", fingerTag);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dtFinger);
            }
            catch
            {
                throw;
            }

            return dtFinger;
        }

        /// <summary>
        /// Counts attendance rows for this person and role that were punched with the tagged
        /// finger, and returns true when there is at least one. The connection is opened explicitly
        /// because ExecuteScalar, unlike Fill, does not open it.
        /// </summary>
        public bool IsFingerUsedForAttendance(int pkLearnerId, string fingerTag, PersonType personType)
        {
            try
            {
                if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                OleDbCommand SqlCmd = new OleDbCommand("SELECT Count(eflearnerattendancedtls.pklLearnerAttendanceId) FROM effingermaster INNER JOIN eflearnerattendancedtls ON effingermaster.pklFingerId = eflearnerattendancedtls.fklFingerId WHERE eflearnerattendancedtls.fklLearnerId = @fklLearnerId AND effingermaster.vsFingerTag = @vsFingerTag AND eflearnerattendancedtls.vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", pkLearnerId);
                SqlCmd.Parameters.AddWithValue("@vsFingerTag", fingerTag);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());

                return Convert.ToInt32(SqlCmd.ExecuteScalar()) > 0;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }

        /// <summary>
        /// The subquery picks the learners who are in the given course and batch and have more than
        /// one Learner fingerprint row. The outer query has no batch filter, so a chosen learner
        /// appears once for each of their enrollments, per finger. Unlike the employee variant,
        /// uploaded rows are not excluded here.
        /// </summary>
        public DataTable GetFingerprintDataForUpload(int courseId, int batchId)
        {
            DataTable dt = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand(@"
                     SELECT eflearnermaster.pklLearnerId, eflearnermaster.solarLearnerId, eflearnermaster.vsFormNo, eflearnermaster.vsLearnerCode, efBatchDtls.fklCourseId, eflearnercoursedtls.fklBatchId, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.dtCaptureDate, eflearnerfingerdtls.bUsedForAttendance, effingermaster.vsFingerTag 
                     FROM efBatchDtls INNER JOIN (effingermaster INNER JOIN ((eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId) INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId) ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId 
                     WHERE eflearnerfingerdtls.fklLearnerId IN (SELECT eflearnerfingerdtls.fklLearnerId 
                     FROM efBatchDtls INNER JOIN (effingermaster INNER JOIN ((eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId) INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId) ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId 
                     WHERE (((efBatchDtls.fklCourseId)=[@fklCourseId]) AND ((eflearnercoursedtls.fklBatchId)=[@fklBatchId])) 
                     GROUP BY eflearnerfingerdtls.fklLearnerId HAVING (((Count(eflearnerfingerdtls.fklLearnerId))>1)))     ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                SqlCmd.Parameters.AddWithValue("@fklCourseId", courseId);
                SqlCmd.Parameters.AddWithValue("@fklBatchId", batchId);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Returns the fingerprint rows still marked not uploaded for employees who have more than
        /// one Employee-role row. For example, an employee with two rows, one of them uploaded,
        /// gives one row here; an employee with a single row gives none.
        /// </summary>
        public DataTable GetEmployeeFingerprintDataForUpload()
        {
            DataTable dt = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT efemployeemaster.pklemployeeid, efemployeemaster.vsname,  eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.dtCaptureDate, eflearnerfingerdtls.bUsedForAttendance, effingermaster.vsFingerTag " +
                    "FROM effingermaster INNER JOIN (efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId " +
                    " AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId " +
                    "WHERE (((eflearnerfingerdtls.bUploaded)=False) AND ((eflearnerfingerdtls.fklLearnerId) In (SELECT eflearnerfingerdtls.fklLearnerId FROM efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = " +
                    "eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole) GROUP BY eflearnerfingerdtls.fklLearnerId HAVING COUNT(eflearnerfingerdtls.fklLearnerId) > 1))) ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Loads every Learner and Employee fingerprint row in one UNION ALL, then removes the rows
        /// matching learnerId, fingerId and personType and returns the rest. Employee rows fill the
        /// course and batch columns with 0 and '', and reuse the employee id as vsLearnerCode. The
        /// column types follow the first SELECT.
        /// </summary>
        public DataTable GetFPData(int learnerId, int fingerId, PersonType personType)
        {
            OleDbCommand SqlCmd = new OleDbCommand();
            OleDbDataAdapter SqlDa = new OleDbDataAdapter();
            DataTable dtFpData = new DataTable();

            try
            {
                SqlCmd.CommandText = "SELECT eflearnermaster.pklLearnerId, eflearnermaster.vsCertName, eflearnermaster.vsLearnerCode, eflearnermaster.vsFormNo, efcoursemaster.pklCourseId, efcoursemaster.vsCourseName, efBatchDtls.pklBatchId, efBatchDtls.vsBatchName, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.vsPersonRole FROM (efBatchDtls INNER JOIN ((eflearnercoursedtls INNER JOIN eflearnermaster ON eflearnercoursedtls.fklLearnerId = eflearnermaster.pklLearnerId) INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND vsPersonRole = @vsPersonRole1)) ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId) INNER JOIN efcoursemaster ON efBatchDtls.fklCourseId = efcoursemaster.pklCourseId UNION ALL SELECT efemployeemaster.pklemployeeid AS pklLearnerId, efemployeemaster.vsname AS vsCertName, efemployeemaster.pklemployeeid AS vsLearnerCode, '' AS vsFormNo, 0 AS pklCourseId, '' AS vsCourseName, 0 AS pklBatchId, '' AS vsBatchName, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.vsPersonRole FROM efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole2) ";
                // The two role parameters are added in the order their placeholders appear: the
                // Learner one in the first SELECT, the Employee one in the second.
                SqlCmd.Parameters.AddWithValue("@vsPersonRole1", PersonType.Learner.ToString());
                SqlCmd.Parameters.AddWithValue("@vsPersonRole2", PersonType.Employee.ToString());
                SqlCmd.Connection = Program.MSAccessCon;
                SqlDa.SelectCommand = SqlCmd;
                SqlDa.Fill(dtFpData);

                // The filter is built by concatenation from two ints and the enum name. For
                // learner 7, finger 2 and Learner, it becomes "pklLearnerId = 7 AND fklFingerId =
                // 2 AND vsPersonRole = 'Learner'".
                DataRow[] dr = dtFpData.Select("pklLearnerId = " + learnerId + " AND fklFingerId = " + fingerId + ""
                                              + " AND vsPersonRole = '" + personType.ToString() + "'", "vsPersonRole ASC");

                // The loop walks the array returned by Select, not the Rows collection, so
                // deleting while looping is allowed. AcceptChanges after each Delete removes the
                // row from the table for good, so the returned table holds no rows in the Deleted
                // state.
                foreach (DataRow row in dr)
                {
                    row.Delete();
                    dtFpData.AcceptChanges();
                }

                return dtFpData;
            }
            catch
            {
                throw;
            }
            finally
            {
                // This closes the connection even if a caller had it open before the call,
                // although Fill alone would have left it open.
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }


        /// <summary>
        /// Returns the local pklLearnerId of the first learner whose solarLearnerId matches, or 0
        /// when no learner matches. Callers cannot tell "not found" apart from a stored id of 0.
        /// </summary>
        public long getLearnerIdFromSolarLearnerId(string solarLearnerId)
        {
            long learnerId = 0;
            try
            {
                Program.OpenConnection();

                OleDbCommand SqlCmd = new OleDbCommand("SELECT pklLearnerId    FROM eflearnermaster lm  WHERE lm.solarLearnerId = @solarLearnerId  ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@solarLearnerId", solarLearnerId);

                OleDbDataReader LearnersInfo = SqlCmd.ExecuteReader();

                if (LearnersInfo.Read())
                    learnerId = long.Parse(LearnersInfo["pklLearnerId"].ToString());
                LearnersInfo.Close();
            }
            catch
            {
                throw;
            }
            finally
            { Program.CloseConnection(); }
            return learnerId;
        }

        /// <summary>
        /// This overload reads efcenterhrdtls rather than efemployeemaster, but matches fingerprint
        /// rows with the Employee role. It returns the rows not yet uploaded for people who have
        /// more than one such row, ordered by pklHRDtlsId. An id that exists in both tables
        /// therefore matches the same fingerprint rows here and in
        /// GetEmployeeFingerprintDataForUpload.
        /// </summary>
        public DataTable GetFingerprintDataForUpload()
        {
            DataTable dt = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT efcenterhrdtls.pklHRDtlsId, efcenterhrdtls.vsHRName, efcenterhrdtls.vsHrPost, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.dtCaptureDate, eflearnerfingerdtls.bUsedForAttendance, effingermaster.vsFingerTag " +
                    "FROM effingermaster INNER JOIN (efcenterhrdtls INNER JOIN eflearnerfingerdtls ON (efcenterhrdtls.pklHRDtlsId = eflearnerfingerdtls.fklLearnerId " +
                    " AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId " +
                    "WHERE (((eflearnerfingerdtls.bUploaded)=False) AND ((eflearnerfingerdtls.fklLearnerId) In (SELECT eflearnerfingerdtls.fklLearnerId FROM efcenterhrdtls INNER JOIN eflearnerfingerdtls ON (efcenterhrdtls.pklHRDtlsId = " +
                    "eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole) GROUP BY eflearnerfingerdtls.fklLearnerId HAVING COUNT(eflearnerfingerdtls.fklLearnerId) > 1))) ORDER BY efcenterhrdtls.pklHRDtlsId", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Inserts a new fingerprint row with dtCaptureDate set to NOW(); columns not listed take
        /// the table's defaults. Nothing checks for an existing row first, so calling it twice for
        /// the same person and finger adds two rows. Those rows then both count toward the "more
        /// than one" tests in the upload queries.
        /// </summary>
        public int AddFingerprint(int learnerId, PersonType personType, FingerprintData fpData)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("INSERT INTO eflearnerfingerdtls (fklLearnerId, fklFingerId, vsFPData, dtCaptureDate, vsPersonRole) VALUES(@fklLearnerId, @fklFingerId, @vsFPData, NOW(), @vsPersonRole)", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", fpData.FingerId);
                SqlCmd.Parameters.AddWithValue("@vsFPData", fpData.FpData);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());

                if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                return SqlCmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }

        #endregion

        /// <summary>
        /// Returns Enrolled, Uploaded and ReadyToUpload counts over the fingerprint rows of
        /// learners chosen by the subquery: those in the given course and batch with more than one
        /// Learner row. The outer join to eflearnercoursedtls has no batch filter, so each
        /// enrollment repeats a learner's rows. A learner with two fingers, one uploaded, in a
        /// single batch gives 2, 1, 1; the same learner in two batches gives 4, 2, 2.
        /// </summary>
        public DataTable GetFingerprintUploadStatus(int courseId, int batchId)
        {
            DataTable dt = new DataTable();

            try
            {
                OleDbCommand SqlCmd = new OleDbCommand(@"
                     SELECT COUNT(eflearnercoursedtls.fklLearnerId) AS Enrolled, COUNT(IIf(bUploaded=TRUE,1,NULL)) AS Uploaded, COUNT(IIf(bUploaded=FALSE,1,NULL)) AS ReadyToUpload 
                     FROM (effingermaster INNER JOIN ((eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId) 
                     INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId  AND 
                     eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId) 
                     WHERE eflearnerfingerdtls.fklLearnerId IN (SELECT eflearnerfingerdtls.fklLearnerId 
                     FROM efBatchDtls INNER JOIN (effingermaster INNER JOIN ((eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId) INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole)) ON effingermaster.pklFingerId = eflearnerfingerdtls.fklFingerId) ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId 
                     WHERE (((efBatchDtls.fklCourseId)=[@fklCourseId]) AND ((eflearnercoursedtls.fklBatchId)=[@fklBatchId])) 
                     GROUP BY eflearnerfingerdtls.fklLearnerId 
                     HAVING (((Count(eflearnerfingerdtls.fklLearnerId))>1)))     ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                SqlCmd.Parameters.AddWithValue("@fklCourseId", courseId);
                SqlCmd.Parameters.AddWithValue("@fklBatchId", batchId);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
            }
            catch
            {
                throw;
            }

            return dt;
        }

        #region Learners Attendance Details

        /// <summary>
        /// Method is used for getting all the Learners Attendance Details which are not upLoaded.
        /// <summary>
        /// <returns>dtAttendanceDtls</returns>
        public DataTable GetLearnersAttendanceDetails(PersonType persontype)
        {
            // Returns the CheckIn and CheckOut rows that are not uploaded, with attendanceDate
            // formatted as text and a constant isProcessed of 0. Learner passes the Learner query.
            // Every other PersonType value passes the Employee query, which pairs each row with
            // every batch whose dates and shift window contain the punch time. An employee punch
            // therefore yields one row per matching batch, and none when no batch matches.
            DataTable dtAttendanceDtls = new DataTable();
            string AttendanceDetails = "";
            try
            {
                Program.OpenConnection();
                if (persontype == PersonType.Learner)
                {
                    // The comma joins link each attendance row to its learner and to the learner's
                    // enrollments. A learner enrolled in two batches therefore returns each punch
                    // twice, once with each batchId.
                    AttendanceDetails = "select  lad.pklLearnerAttendanceId AS learnerAttendanceId,lad.fklLearnerId AS learnerId,lad.fklFingerId AS fingerId,Format(lad.dtAttendanceDate, 'YYYY-MM-DD HH:mm:ss' ) AS attendanceDate,lad.vsStatus AS status,lad.lSolarLearnerFingerId AS learnerFingerId,lad.vsMode AS mode, lad.bUploaded AS uploaded,dtUploadDate AS uploadDate,vsPersonRole AS personRole,lcd.fklBatchId AS batchId, lad.lSmsSent AS smsSent, lad.dtSmsSentDate AS smsSentDate, 0 AS isProcessed from eflearnermaster lm, eflearnerattendancedtls  lad , eflearnercoursedtls  lcd  where lcd.fklLearnerId=lm.pklLearnerId AND lm.pklLearnerid=lad.fkllearnerId  AND lad.bUploaded=false AND lad.vsStatus IN('CheckIn','CheckOut') AND lad.vsPersonRole='Learner';";
                }
                else
                {
                    // The shift test compares text. The day part is joined to shiftStartTime and
                    // shiftEndTime and reformatted, so with a shift of "09:00" to "13:00", a punch
                    // at 10:15 on a day within the batch dates matches and one at 14:00 does not.
                    // The shift values must be text that Format can read as a time.
                    AttendanceDetails = " select lad.pklLearnerAttendanceId AS learnerAttendanceId,lad.fklLearnerId AS learnerId,lad.fklFingerId AS fingerId,Format(lad.dtAttendanceDate, 'YYYY-MM-DD HH:mm:ss' )  AS attendanceDate,lad.vsStatus AS status,lad.lSolarLearnerFingerId AS learnerFingerId,lad.vsMode AS mode,lad.bUploaded AS uploaded,dtUploadDate AS  uploadDate,vsPersonRole AS personRole,bd.pklBatchId AS batchId,lad.lSmsSent AS smsSent,lad.dtSmsSentDate AS smsSentDate,0 AS isProcessed  from eflearnerattendancedtls   lad,efBatchDtls bd  where  (Format(lad.dtAttendanceDate, 'yyyy/mm/dd HH:mm:ss' )  BETWEEN Format(Format(lad.dtAttendanceDate,'yyyy/mm/dd') +' '+ bd.shiftStartTime,'yyyy/mm/dd HH:mm:ss') AND Format(Format(lad.dtAttendanceDate,'yyyy/mm/dd') + ' '+bd.shiftEndTime,'yyyy/mm/dd HH:mm:ss'))AND  (Format(lad.dtAttendanceDate, 'yyyy/mm/dd' )  BETWEEN Format(bd.dtStartDate,'yyyy/mm/dd') AND Format(bd.dtEndDate ,'yyyy/mm/dd'))   AND lad.bUploaded=false AND lad.vsStatus IN('CheckIn','CheckOut') AND lad.vsPersonRole='Employee'; ";
                }
                OleDbCommand SqlCmd = new OleDbCommand(AttendanceDetails, Program.MSAccessCon);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dtAttendanceDtls);
                Program.CloseConnection();
            }
            catch
            {
                Program.CloseConnection();
                throw;
            }
            return dtAttendanceDtls;
        }

        /// <summary>
        /// For each result row whose message is exactly "success" (case-sensitive), it sets
        /// bUploaded and dtUploadDate on the attendance row with that learnerAttendanceId. The
        /// count goes up after ExecuteNonQuery whatever the number of rows changed, so an id with
        /// no local row still counts. A row that throws is skipped and not counted.
        /// </summary>
        public int UpdateInsertLearnerAttendanceDtls(DataTable dsAttendanceDtls)
        {
            string UpdateQuery = "";
            int UpdateCount = 0;
            OleDbCommand sqlCmd = null;
            if (dsAttendanceDtls.Rows.Count > 0)
            {
                Program.OpenConnection();
                for (int i = 0; i < dsAttendanceDtls.Rows.Count; i++)
                {
                    try
                    {
                        DataRow dr = dsAttendanceDtls.Rows[i];
                        if (dr["message"].ToString().Equals("success"))
                        {
                            UpdateQuery = "UPDATE eflearnerattendancedtls set bUploaded=@bUploaded,dtUploadDate=@dtUploadDate WHERE pklLearnerAttendanceId=@pklLearnerAttendanceId;";
                            sqlCmd = new OleDbCommand(UpdateQuery, Program.MSAccessCon);
                            sqlCmd.Parameters.AddWithValue("@bUploaded", Convert.ToBoolean(dr["uploaded"]));
                            sqlCmd.Parameters.AddWithValue("@dtUploadDate", Convert.ToDateTime(dr["uploadDate"]));
                            sqlCmd.Parameters.AddWithValue("@pklLearnerAttendanceId", Convert.ToInt32(dr["learnerAttendanceId"]));
                            sqlCmd.Connection = Program.MSAccessCon;
                            sqlCmd.ExecuteNonQuery();
                            UpdateCount++;
                        }
                    }
                    catch
                    {
                    }
                }
                Program.CloseConnection();
            }
            return UpdateCount;
        }

        /// <summary>
        /// Counts the CheckIn and CheckOut rows of the given role that are still marked not
        /// uploaded. This matches the rows GetLearnersAttendanceDetails reads for Learner. For
        /// Employee it can differ, because that query also applies the batch and shift tests.
        /// </summary>
        public int GetNotUploadedAttendanceDtlsCount(PersonType personType)
        {
            int NotUploadedCount = 0;
            OleDbCommand SqlCmd = new OleDbCommand("Select Count(1) AS StatusCount  from eflearnerattendancedtls where bUploaded=false AND vsStatus IN('CheckIn','CheckOut') AND vsPersonRole=@vsPersonRole;", Program.MSAccessCon);
            SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
            Program.OpenConnection();
            NotUploadedCount = Convert.ToInt32(SqlCmd.ExecuteScalar());
            Program.CloseConnection();
            return NotUploadedCount;
        }

        /// <summary>
        /// Flags attendance rows as uploaded, matching each one on learner, finger, attendance
        /// time, status, finger link id and role. The total adds up the rows actually changed, so a
        /// row with no local match adds 0. A row that throws is skipped without a message. The
        /// personType argument is not used; the role comes from each row's personRole.
        /// </summary>
        public int UpdateDownloadedAttendanceData(DataTable dtAttendanceDtls, PersonType personType)
        {
            string UpdateQuery = "";
            int IsSavedCount = 0;
            OleDbCommand sqlCmd = null;
            if (dtAttendanceDtls.Rows.Count > 0)
            {
                foreach (DataRow dr in dtAttendanceDtls.Rows)
                {
                    try
                    {
                        Program.OpenConnection();

                        UpdateQuery = "UPDATE eflearnerattendancedtls set bUploaded=@bUploaded,dtUploadDate=@dtUploadDate WHERE fklLearnerId=@fklLearnerId AND fklFingerId=@fklFingerId AND dtAttendanceDate=@dtAttendanceDate AND vsStatus=@vsStatus AND lSolarLearnerFingerId=@lSolarLearnerFingerId AND vsPersonRole=@vsPersonRole;";
                        sqlCmd = new OleDbCommand(UpdateQuery, Program.MSAccessCon);
                        sqlCmd.Parameters.AddWithValue("@bUploaded", Convert.ToBoolean(dr["uploaded"]));
                        // uploadDate is passed as its string form, so the value stored depends on
                        // how the database converts text to a date.
                        sqlCmd.Parameters.AddWithValue("@dtUploadDate", dr["uploadDate"].ToString());
                        sqlCmd.Parameters.AddWithValue("@fklLearnerId", Convert.ToInt32(dr["learnerId"]));
                        sqlCmd.Parameters.AddWithValue("@fklFingerId", Convert.ToInt32(dr["fingerId"]));
                        sqlCmd.Parameters.AddWithValue("@dtAttendanceDate", Convert.ToDateTime(dr["attendanceDate"]));
                        sqlCmd.Parameters.AddWithValue("@vsStatus", Convert.ToString(dr["status"]));
                        sqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", Convert.ToInt32(dr["learnerFingerId"]));
                        sqlCmd.Parameters.AddWithValue("@vsPersonRole", dr["personRole"]);

                        sqlCmd.Connection = Program.MSAccessCon;
                        IsSavedCount = IsSavedCount + sqlCmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
            }
            Program.CloseConnection();
            return IsSavedCount;
        }

        /// <summary>
        /// Method will handle the execution CheckLearnerPresentInLearnerMaster 
        /// </summary>
        /// <returns>Integer</returns>
        /// <remarks></remarks>
        public int CheckLearnerPresentInLearnerMaster(int pklLearnerId)
        {
            // Returns the learner's id when the row exists, and 0 when it does not, since
            // Convert.ToInt32(null) is 0, or when the query fails. The connection must already be
            // open, because ExecuteScalar does not open it; UpdateInsertLearnerData opens it
            // first.
            int FetchLearner = 0;
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand(" SELECT pklLearnerId from eflearnermaster where pklLearnerId=@pklLearnerId; ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@pklLearnerId", pklLearnerId);
                FetchLearner = Convert.ToInt32(SqlCmd.ExecuteScalar());
            }
            catch
            {
            }
            return FetchLearner;
        }
        /// <summary>
        /// Method will handle the execution CheckLearnerPresentInLearnerCourseDtls 
        /// </summary>
        /// <returns>Integer</returns>
        /// <remarks></remarks>
        public int CheckLearnerPresentInLearnerCourseDtls(int fklLearnerId, int fklBatchId)
        {
            // Returns the learner id when this learner and batch pair exists in
            // eflearnercoursedtls, and 0 when it does not or on error. Like the learner check, it
            // expects the connection to be open already.
            int FetchLearner = 0;
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT fklLearnerId from eflearnercoursedtls where fklLearnerId=@fklLearnerId AND fklBatchId=@fklBatchId; ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", fklLearnerId);
                SqlCmd.Parameters.AddWithValue("@fklBatchId", fklBatchId);
                FetchLearner = Convert.ToInt32(SqlCmd.ExecuteScalar());
            }
            catch
            {
            }
            return FetchLearner;
        }

        /// <summary>
        /// For each row it decides between insert and update for eflearnermaster and for
        /// eflearnercoursedtls, then writes both inside one transaction, so a learner is never
        /// saved without the enrollment. It returns the number of failed rows. The progress bar
        /// moves only on success, so after a run with failures its value is less than its Maximum.
        /// </summary>
        public int UpdateInsertLearnerData(DataTable dtLearners, ref ProgressBar prog, int BatchId)
        {
            prog.Value = 0;
            prog.Maximum = dtLearners.Rows.Count;
            int outRow = 0;
            Program.OpenConnection();
            OleDbTransaction MsAccessTran = null;
            int isPresentLearner = 0;
            int isPresentLearnerCourseDtls = 0;
            if (dtLearners.Rows.Count > 0)
            {
                foreach (DataRow dr in dtLearners.Rows)
                {
                    try
                    {
                        // A failed row closes the connection, so each row opens it again.
                        Program.OpenConnection();
                        // Both existence checks run before BeginTransaction. Once a local
                        // transaction is pending, OleDb rejects any command on the connection that
                        // has not been given that transaction.
                        isPresentLearner = CheckLearnerPresentInLearnerMaster(Convert.ToInt32(dr["learnerId"]));
                        isPresentLearnerCourseDtls = CheckLearnerPresentInLearnerCourseDtls(Convert.ToInt32(dr["learnerId"]), Convert.ToInt32(dr["batchId"]));
                        MsAccessTran = Program.MSAccessCon.BeginTransaction();
                        #region eflearnermaster*UPDATE/INSERT*
                        {
                            string eflearnermasterQry = "";
                            // The incoming learnerId becomes both pklLearnerId and solarLearnerId,
                            // so the local key and solarLearnerId hold the same value.
                            if (isPresentLearner == 0)
                            {
                                eflearnermasterQry = "Insert Into eflearnermaster (vsLearnerCode,vsFname,vsMname,vsLname,vsCertName,dtDob,vsGender,vsMobile,vsFormNo,solarLearnerId,LearningStartDate,LearningEndDate,pklLearnerId) values (@vsLearnerCode,@vsFname,@vsMname,@vsLname,@vsCertName,@dtDob,@vsGender,@vsMobile,@vsFormNo,@solarLearnerId,@LearningStartDate,@LearningEndDate,@pklLearnerId);";
                            }
                            else
                            {
                                eflearnermasterQry = "UPDATE eflearnermaster set vsLearnerCode=@vsLearnerCode,vsFname=@vsFname,vsMname=@vsMname,vsLname=@vsLname,vsCertName=@vsCertName,dtDob=@dtDob,vsGender=@vsGender,vsMobile=@vsMobile,vsFormNo=@vsFormNo,solarLearnerId=@solarLearnerId,LearningStartDate=@LearningStartDate,LearningEndDate=@LearningEndDate WHERE pklLearnerId=@pklLearnerId ; ";
                            }
                            OleDbCommand SqlCmd = new OleDbCommand(eflearnermasterQry, Program.MSAccessCon);
                            SqlCmd.Transaction = MsAccessTran;
                            SqlCmd.Connection = Program.MSAccessCon;

                            SqlCmd.Parameters.AddWithValue("@vsLearnerCode", dr["learnerUUID"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsFname", dr["fName"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsMname", dr["mName"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsLname", dr["lname"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsCertName", dr["certName"].ToString());
                            SqlCmd.Parameters.AddWithValue("@dtDob", Convert.ToDateTime(dr["dob"]));
                            SqlCmd.Parameters.AddWithValue("@vsGender", dr["gender"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsMobile", dr["mobile1"].ToString());
                            // learnerUUID is stored twice, as vsLearnerCode and as vsFormNo.
                            SqlCmd.Parameters.AddWithValue("@vsFormNo", dr["learnerUUID"].ToString());
                            SqlCmd.Parameters.AddWithValue("@solarLearnerId", Convert.ToInt32(dr["learnerId"]));
                            // A missing or unreadable learningStartDate is stored as DBNull
                            // instead of failing the row. Either branch adds the parameter at the
                            // same position, which keeps the positional binding in step.
                            try
                            {
                                SqlCmd.Parameters.AddWithValue("@LearningStartDate", Convert.ToDateTime(dr["learningStartDate"]));
                            }
                            catch
                            {
                                SqlCmd.Parameters.AddWithValue("@LearningStartDate", DBNull.Value);
                            }
                            try
                            {
                                SqlCmd.Parameters.AddWithValue("@LearningEndDate", Convert.ToDateTime(dr["learningEndDate"]));
                            }
                            catch
                            {
                                SqlCmd.Parameters.AddWithValue("@LearningEndDate", DBNull.Value);
                            }

                            // pklLearnerId is added last because it is the last placeholder in
                            // both the INSERT values and the UPDATE's WHERE clause.
                            SqlCmd.Parameters.AddWithValue("@pklLearnerId", Convert.ToInt32(dr["learnerId"]));
                            SqlCmd.ExecuteNonQuery();
                        }
                        #endregion


                        #region eflearnercoursedtls*UPDATE/INSERT*
                        {
                            string eflearnercoursedtls = "";
                            if (isPresentLearnerCourseDtls == 0)
                            {
                                eflearnercoursedtls = "Insert Into eflearnercoursedtls(pklCenterId,fklLearnerId,fklBatchId) values (@pklCenterId,@fklLearnerId,@fklBatchId);";
                            }
                            else
                            {
                                // An existing enrollment only has its pklCenterId refreshed;
                                // learner and batch are the keys of the match.
                                eflearnercoursedtls = "UPDATE eflearnercoursedtls set pklCenterId=@pklCenterId WHERE fklLearnerId=@fklLearnerId AND  fklBatchId=@fklBatchId;";
                            }
                            OleDbCommand SqlCmd = new OleDbCommand(eflearnercoursedtls, Program.MSAccessCon);
                            SqlCmd.Transaction = MsAccessTran;
                            SqlCmd.Connection = Program.MSAccessCon;

                            SqlCmd.Parameters.AddWithValue("@pklCenterId", Convert.ToInt32(dr["centerId"]));
                            SqlCmd.Parameters.AddWithValue("@fklLearnerId", Convert.ToInt32(dr["learnerId"]));
                            SqlCmd.Parameters.AddWithValue("@fklBatchId", Convert.ToInt32(dr["batchId"]));
                            SqlCmd.Transaction = MsAccessTran;
                            SqlCmd.ExecuteNonQuery();
                        }
                        #endregion

                        MsAccessTran.Commit();
                        prog.Value = prog.Value + 1;
                        // Clearing the reference means a later row that fails before
                        // BeginTransaction calls Rollback on null. That throws, and the empty
                        // catch below swallows it, so a committed transaction is never rolled
                        // back.
                        MsAccessTran = null;
                    }
                    catch (Exception ex)
                    {
                        // Each failing row shows a blocking message box with the full exception
                        // text before the loop goes on to the next row.
                        MessageBox.Show(ex.ToString());
                        outRow++;
                        try
                        { MsAccessTran.Rollback(); }
                        catch { }
                        Program.CloseConnection();
                    }
                }
            }
            Program.CloseConnection();
            return outRow;
        }

        /// <summary>
        /// Groups by the full date and time stored in dtAttendanceDate, not by the formatted day.
        /// Two punches on the same day at different times therefore give two rows with the same
        /// short-date text. The short-date text follows the system's regional settings.
        /// </summary>
        public DataTable GetPresentAttendanceDates()
        {
            DataTable dtAttendanceDtls = new DataTable();
            string AttendanceDetails = "";
            try
            {
                Program.OpenConnection();
                AttendanceDetails = "SELECT  Format([dtAttendanceDate],'short date') AS dtAttendanceDate from eflearnerattendancedtls Group By eflearnerattendancedtls.dtAttendanceDate ORDER BY eflearnerattendancedtls.dtAttendanceDate";
                OleDbCommand SqlCmd = new OleDbCommand(AttendanceDetails, Program.MSAccessCon);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dtAttendanceDtls);
                Program.CloseConnection();
            }
            catch
            {
                Program.CloseConnection();
                throw;
            }
            return dtAttendanceDtls;
        }

        /// <summary>
        /// Method is used for getting all the Learners of a batch.
        /// <summary>
        /// <returns>dt</returns>
        public DataTable GetCourseBatchWiseLearners(int courseId, int batchId)
        {
            // Returns every column of both eflearnermaster and eflearnercoursedtls for the
            // learners enrolled in the given batch. Only batchId filters the rows; the query has
            // no course condition.
            DataTable dt = new DataTable();
            string query = "";
            try
            {
                Program.OpenConnection();
                query = "select * from eflearnermaster lm inner join eflearnercoursedtls lcd on lm.pklLearnerId = lcd.fklLearnerId WHERE lcd.fklBatchId = @batchId ;";
                OleDbCommand SqlCmd = new OleDbCommand(query, Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@batchId", batchId);
                SqlCmd.Parameters.AddWithValue("@courseId", courseId);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
                Program.CloseConnection();
            }
            catch
            {
                Program.CloseConnection();
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Method is used for getting a Learner's Attendance Details for a month.
        /// <summary>
        /// <returns>dt</returns>
        public DataTable GetCourseBatchWiseAttedanceDetails(int learnerId, int selectedMonth, int year)
        {
            // Returns a learner's attendance rows for one calendar month. The two "?" placeholders
            // take selectedMonth (1 to 12) and then year, by position after @learnerId. For
            // example, selectedMonth 3 keeps the rows whose MONTH is 3 in the given year.
            DataTable dt = new DataTable();
            string query = "";
            try
            {
                Program.OpenConnection();
                query = "select * from eflearnerattendancedtls lad  where lad.fklLearnerId=@learnerId AND MONTH(dtAttendanceDate)=? AND YEAR(dtAttendanceDate)=?;";
                OleDbCommand SqlCmd = new OleDbCommand(query, Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@learnerId", learnerId);
                SqlCmd.Parameters.AddWithValue("", selectedMonth);
                SqlCmd.Parameters.AddWithValue("", year);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                da.Fill(dt);
                Program.CloseConnection();
            }
            catch
            {
                Program.CloseConnection();
                throw;
            }
            return dt;
        }


        /// <summary>
        /// Returns the efBatchDtls row for the id, or an empty table when it is not found. batchId
        /// is passed as text and compared against pklBatchId by the database.
        /// </summary>
        public DataTable GetBatchDetails(string batchId)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT * FROM efBatchDtls WHERE pklBatchId = @pklBatchId", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@pklBatchId", batchId);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                DataTable dt = new DataTable();
                da.Fill(dt);

                return dt;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes downloaded attendance rows. A count of exactly 1 from CheckAttendancePresent
        /// updates the upload flags. Any other count inserts a new row, including 0 from a failed
        /// check and 2 or more from existing duplicates. The returned total adds up the rows
        /// changed. Rows that throw are skipped silently, and the personType argument is not used.
        /// </summary>
        public int SaveDownloadedAttendanceData(DataTable dtAttendanceDtls, PersonType personType)
        {
            string SaveQuery = "";
            int IsSavedCount = 0;
            int CheckExists = 0;
            OleDbCommand sqlCmd = null;
            Program.OpenConnection();
            if (dtAttendanceDtls.Rows.Count > 0)
            {
                foreach (DataRow dr in dtAttendanceDtls.Rows)
                {
                    try
                    {
                        CheckExists = CheckAttendancePresent(Convert.ToInt32(dr["learnerId"]), Convert.ToInt32(dr["fingerId"]), Convert.ToDateTime(dr["attendanceDate"]), dr["status"].ToString(), Convert.ToInt32(dr["learnerFingerId"]), dr["personRole"].ToString());
                        if (CheckExists == 1)
                        {
                            SaveQuery = "UPDATE eflearnerattendancedtls set bUploaded=@bUploaded,dtUploadDate=@dtUploadDate WHERE fklLearnerId=@fklLearnerId AND fklFingerId=@fklFingerId AND dtAttendanceDate=@dtAttendanceDate AND vsStatus=@vsStatus AND lSolarLearnerFingerId=@lSolarLearnerFingerId AND vsPersonRole=@vsPersonRole;";
                            sqlCmd = new OleDbCommand(SaveQuery, Program.MSAccessCon);
                            sqlCmd.Parameters.AddWithValue("@bUploaded", Convert.ToBoolean(dr["uploaded"]));
                            sqlCmd.Parameters.AddWithValue("@dtUploadDate", dr["uploadDate"].ToString());
                            sqlCmd.Parameters.AddWithValue("@fklLearnerId", Convert.ToInt32(dr["learnerId"]));
                            sqlCmd.Parameters.AddWithValue("@fklFingerId", Convert.ToInt32(dr["fingerId"]));
                            sqlCmd.Parameters.AddWithValue("@dtAttendanceDate", Convert.ToDateTime(dr["attendanceDate"]));
                            sqlCmd.Parameters.AddWithValue("@vsStatus", dr["status"].ToString());
                            sqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", Convert.ToInt32(dr["learnerFingerId"]));
                            sqlCmd.Parameters.AddWithValue("@vsPersonRole", dr["personRole"]);
                        }
                        else
                        {
                            // The placeholders are plain "?", so the eleven AddWithValue calls
                            // below must follow the column list order exactly; their names are
                            // only labels.
                            SaveQuery = "INSERT INTO eflearnerattendancedtls(fklLearnerId,fklFingerId,dtAttendanceDate,vsStatus,lSolarLearnerFingerId,vsMode,bUploaded,dtUploadDate,vsPersonRole,lSmsSent,dtSmsSentDate) VALUES(?,?,?,?,?,?,?,?,?,?,?);";

                            sqlCmd = new OleDbCommand(SaveQuery, Program.MSAccessCon);
                            sqlCmd.Parameters.AddWithValue("@fklLearnerId", Convert.ToInt32(dr["learnerId"]));
                            sqlCmd.Parameters.AddWithValue("@fklFingerId", Convert.ToInt32(dr["fingerId"]));
                            sqlCmd.Parameters.AddWithValue("@dtAttendanceDate", Convert.ToDateTime(dr["attendanceDate"]));
                            sqlCmd.Parameters.AddWithValue("@vsStatus", dr["status"].ToString());
                            sqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", Convert.ToInt32(dr["learnerFingerId"]));
                            sqlCmd.Parameters.AddWithValue("@vsMode", dr["mode"].ToString());
                            sqlCmd.Parameters.AddWithValue("@bUploaded", Convert.ToBoolean(dr["uploaded"]));
                            sqlCmd.Parameters.AddWithValue("@dtUploadDate", dr["uploadDate"].ToString());
                            sqlCmd.Parameters.AddWithValue("@vsPersonRole", dr["personRole"]);
                            sqlCmd.Parameters.AddWithValue("@lSmsSent", Convert.ToInt32(dr["smsSent"]));
                            // A missing or unreadable smsSentDate becomes DBNull, so the row is
                            // still inserted.
                            try
                            {
                                sqlCmd.Parameters.AddWithValue("@dtSmsSentDate", Convert.ToDateTime(dr["smsSentDate"]));
                            }
                            catch
                            {
                                sqlCmd.Parameters.AddWithValue("@dtSmsSentDate", DBNull.Value);
                            }
                        }

                        sqlCmd.Connection = Program.MSAccessCon;
                        IsSavedCount = IsSavedCount + sqlCmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
            }
            Program.CloseConnection();
            return IsSavedCount;
        }
        /// <summary>
        /// Method will handle the execution Check Attendance Present 
        /// </summary>
        /// <returns>Integer</returns>
        /// <remarks></remarks>
        public int CheckAttendancePresent(int fklLearnerId, int fklFingerId, DateTime dtAttendanceDate, string vsStatus, int lSolarLearnerFingerId, string personType)
        {
            // Counts attendance rows that match all six fields, and returns 0 on any error. The
            // connection must already be open for ExecuteScalar; SaveDownloadedAttendanceData
            // opens it before calling.
            int outcome = 0;
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT count(1) from eflearnerattendancedtls where fklLearnerId=@fklLearnerId AND fklFingerId=@fklFingerId AND dtAttendanceDate=@dtAttendanceDate AND vsStatus=@vsStatus AND lSolarLearnerFingerId=@lSolarLearnerFingerId AND vsPersonRole=@vsPersonRole; ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", fklLearnerId);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", fklFingerId);
                SqlCmd.Parameters.AddWithValue("@dtAttendanceDate", dtAttendanceDate);
                SqlCmd.Parameters.AddWithValue("@vsStatus", vsStatus);
                SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", lSolarLearnerFingerId);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", personType);
                outcome = Convert.ToInt32(SqlCmd.ExecuteScalar());
            }
            catch
            {
            }
            return outcome;
        }

        /// <summary>
        /// Moves uploaded attendance rows with fklFingerId greater than 10 into
        /// eflearnerattendancedtls_history, then deletes them from the live table, all inside one
        /// transaction. It returns true when nothing matches or the move commits, and false when
        /// anything fails. The history table must exist first; CreateAttendanceHistoryTable creates
        /// it.
        /// </summary>
        public bool DeleteInsertAttendance()
        {
            Program.OpenConnection();
            try
            {

                OleDbCommand SqlCmd = new OleDbCommand("SELECT *" +
                                                             " FROM eflearnerattendancedtls where fklFingerId > 10 AND bUploaded=TRUE;", Program.MSAccessCon);
                OleDbDataAdapter da = new OleDbDataAdapter(SqlCmd);
                DataTable dt = new DataTable();

                // The rows are read before the transaction starts. The delete later reuses the
                // same WHERE clause rather than the ids that were read.
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    OleDbTransaction MSAccessTran = null;
                    try
                    {
                        MSAccessTran = Program.MSAccessCon.BeginTransaction();
                        using (var command = new OleDbCommand("Insert Into eflearnerattendancedtls_history(pklLearnerAttendanceId,fklLearnerId,fklFingerId,dtAttendanceDate,vsStatus,lSolarLearnerFingerId,vsMode,bUploaded,dtUploadDate,vsPersonRole,lSmsSent,dtSmsSentDate) values(@pklLearnerAttendanceId,@fklLearnerId,@fklFingerId,@dtAttendanceDate,@vsStatus,@lSolarLearnerFingerId,@vsMode,@bUploaded,@dtUploadDate,@vsPersonRole,@lSmsSent,@dtSmsSentDate)", Program.MSAccessCon))
                        {
                            OleDbParameter[] parameters =
                                                {
                                               new OleDbParameter("@pklLearnerAttendanceId",OleDbType.Integer,4,"pklLearnerAttendanceId"),
                                               new OleDbParameter("@fklLearnerId",OleDbType.Integer,4,"fklLearnerId"),
                                               new OleDbParameter("@fklFingerId",OleDbType.Integer,4,"fklFingerId"),
                                               new OleDbParameter("@dtAttendanceDate",OleDbType.Date),
                                               new OleDbParameter("@vsStatus",OleDbType.VarChar,50,"vsStatus"),
                                               new OleDbParameter("@lSolarLearnerFingerId",OleDbType.Integer,4,"lSolarLearnerFingerId"),
                                               new OleDbParameter("@vsMode",OleDbType.VarChar,50,"vsMode"),
                                               new OleDbParameter("@bUploaded",OleDbType.Boolean,4,"bUploaded"),
                                               new OleDbParameter("@dtUploadDate",OleDbType.Date),
                                               new OleDbParameter("@vsPersonRole",OleDbType.VarChar,50,"vsPersonRole"),
                                               new OleDbParameter("@lSmsSent",OleDbType.Integer,4,"lSmsSent"),
                                               new OleDbParameter("@dtSmsSentDate",OleDbType.Date)
                                            };
                            command.Transaction = MSAccessTran;
                            command.Parameters.AddRange(parameters);
                            Program.OpenConnection();
                            command.Prepare();
                            for (int rows = 0; rows < dt.Rows.Count; rows++)
                            {
                                // The columns of SELECT * are copied by position into the twelve
                                // history parameters, so the live table's column order must match
                                // the history table's. An extra column indexes past Parameters[11]
                                // and rolls the whole move back.
                                for (int cols = 0; cols < dt.Columns.Count; cols++)
                                {
                                    command.Parameters[cols].Value = dt.Rows[rows][cols];
                                }
                                command.ExecuteNonQuery();
                            }
                        }

                        OleDbCommand SqlCmddel = new OleDbCommand("DELETE * FROM eflearnerattendancedtls where fklFingerId > 10 AND bUploaded=TRUE ;", Program.MSAccessCon);
                        SqlCmddel.Transaction = MSAccessTran;
                        SqlCmddel.ExecuteNonQuery();
                        MSAccessTran.Commit();
                    }
                    catch
                    { MSAccessTran.Rollback(); return false; }
                }

            }

            catch
            {

                return false;
            }
            finally { Program.CloseConnection(); }
            return true;
        }

        /// <summary>
        /// Creates the history table whose twelve columns line up in order with the parameters of
        /// DeleteInsertAttendance. Errors are swallowed, so when the table already exists the call
        /// does nothing, and it can be made on every run.
        /// </summary>
        public void CreateAttendanceHistoryTable()
        {
            Program.OpenConnection();
            OleDbCommand SqlCmd = new OleDbCommand("Create table eflearnerattendancedtls_history (pklLearnerAttendanceId Number,fklLearnerId Number,fklFingerId Number,dtAttendanceDate DateTime,vsStatus TEXT(50),lSolarLearnerFingerId Number,vsMode TEXT(50),bUploaded YESNO,dtUploadDate DateTime,vsPersonRole TEXT(50),lSmsSent Number,dtSmsSentDate DateTime);", Program.MSAccessCon);
            try
            {
                SqlCmd.ExecuteNonQuery();
            }
            catch
            {
            }
            Program.CloseConnection();
        }
        #endregion Learners Attendance Details

        /// <summary>
        /// Works like SaveLearnerFpData, with the Employee role. The learnerId column of dr holds
        /// the employee id, and the update-or-insert choice depends on the count for that employee
        /// and finger.
        /// </summary>
        public int SaveEmployeeFpData(DataRow dr)
        {
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand("SELECT Count(pklLearnerFingerId) FROM eflearnerfingerdtls WHERE fklLearnerId=@fklLearnerId AND fklFingerId=@fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());

                if (Program.MSAccessCon.State != ConnectionState.Open) Program.OpenConnection();

                int outcome = Convert.ToInt32(SqlCmd.ExecuteScalar());

                if (outcome == 0)
                {
                    SqlCmd = new OleDbCommand("INSERT INTO eflearnerfingerdtls (fklLearnerId, fklFingerId, vsFPData, dtCaptureDate, bUsedForAttendance, bUploaded, lSolarLearnerFingerId, dtUploadDate, vsPersonRole) VALUES(@fklLearnerId, @fklFingerId, @vsFPData, @dtCaptureDate, @bUsedForAttendance, @bUploaded, @lSolarLearnerFingerId, @dtUploadDate, @vsPersonRole)", Program.MSAccessCon);
                    SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                    SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                    SqlCmd.Parameters.AddWithValue("@vsFPData", dr["fpData"]);
                    SqlCmd.Parameters.AddWithValue("@dtCaptureDate", Convert.ToDateTime(dr["captureDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@bUsedForAttendance", dr["usedForAttendance"]);
                    SqlCmd.Parameters.AddWithValue("@bUploaded", dr["uploaded"]);
                    SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", dr["learnerFingerId"]);
                    SqlCmd.Parameters.AddWithValue("@dtUploadDate", Convert.ToDateTime(dr["uploadDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());

                    if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                    return SqlCmd.ExecuteNonQuery();
                }
                else
                {
                    SqlCmd = new OleDbCommand("UPDATE eflearnerfingerdtls SET vsFPData= @vsFPData, dtCaptureDate = @dtCaptureDate, bUsedForAttendance = @bUsedForAttendance, bUploaded = @bUploaded, lSolarLearnerFingerId = @lSolarLearnerFingerId, dtUploadDate = @dtUploadDate WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole", Program.MSAccessCon);
                    SqlCmd.Parameters.AddWithValue("@vsFPData", dr["fpData"]);
                    SqlCmd.Parameters.AddWithValue("@dtCaptureDate", Convert.ToDateTime(dr["captureDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@bUsedForAttendance", dr["usedForAttendance"]);
                    SqlCmd.Parameters.AddWithValue("@bUploaded", dr["uploaded"]);
                    SqlCmd.Parameters.AddWithValue("@lSolarLearnerFingerId", dr["learnerFingerId"]);
                    SqlCmd.Parameters.AddWithValue("@dtUploadDate", Convert.ToDateTime(dr["uploadDate"]).ToOADate());
                    SqlCmd.Parameters.AddWithValue("@fklLearnerId", dr["learnerId"]);
                    SqlCmd.Parameters.AddWithValue("@fklFingerId", dr["fingerId"]);
                    SqlCmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Employee.ToString());

                    if (Program.MSAccessCon.State != ConnectionState.Open) Program.MSAccessCon.Open();

                    return SqlCmd.ExecuteNonQuery();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (Program.MSAccessCon.State != ConnectionState.Closed) Program.MSAccessCon.Close();
            }
        }

        /// <summary>
        /// Returns the employee id when the row exists, and 0 when it does not or on error. It
        /// needs an open connection; SaveEmployeeData opens it before the loop.
        /// </summary>
        public int CheckEmployeePresent(int employeeId)
        {
            int FetchLearner = 0;
            try
            {
                OleDbCommand SqlCmd = new OleDbCommand(" SELECT pklemployeeid from efemployeemaster where pklemployeeid=@pklemployeeid; ", Program.MSAccessCon);
                SqlCmd.Parameters.AddWithValue("@pklemployeeid", employeeId);
                FetchLearner = Convert.ToInt32(SqlCmd.ExecuteScalar());
            }
            catch
            {
            }
            return FetchLearner;
        }

        /// <summary>
        /// Updates or inserts each employee in efemployeemaster, one statement per row and with no
        /// transaction, and returns the number of failed rows. An employeeId of 0 always takes the
        /// insert branch, because the check returns 0 for it too.
        /// </summary>
        public int SaveEmployeeData(DataTable dtEmployees, ref ProgressBar prog)
        {
            int idx = 0;
            int outRow = 0;
            prog.Value = 0;
            prog.Maximum = dtEmployees.Rows.Count;
            OleDbCommand SqlCmd = null;

            Program.OpenConnection();
            if (dtEmployees.Rows.Count > 0)
            {
                foreach (DataRow dr in dtEmployees.Rows)
                {
                    try
                    {
                        idx = CheckEmployeePresent(Convert.ToInt32(dr["employeeId"]));
                        if (idx > 0)
                        {
                            // This command is built without a connection; both branches get
                            // Program.MSAccessCon just before execution.
                            SqlCmd = new OleDbCommand("UPDATE efemployeemaster set vsname=@vsname,vsgender=@vsgender,dtDob=@dtDob,vsemailid=@vsemailid,vsmobileno=@vsmobileno WHERE pklemployeeid=@pklemployeeid;");
                            SqlCmd.Parameters.AddWithValue("@vsname", dr["name"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsgender", dr["gender"].ToString());
                            SqlCmd.Parameters.AddWithValue("@dtDob", Convert.ToDateTime(dr["dob"]));
                            SqlCmd.Parameters.AddWithValue("@vsemailid", dr["email"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsmobileno", dr["mobile"].ToString());
                            SqlCmd.Parameters.AddWithValue("@pklemployeeid", Convert.ToInt32(dr["employeeId"]));
                        }
                        else
                        {
                            SqlCmd = new OleDbCommand("INSERT INTO efemployeemaster(vsname,vsgender,dtDob,vsemailid,vsmobileno,pklemployeeid) VALUES(@vsname,@vsgender,@dtDob,@vsemailid,@vsmobileno,@pklemployeeid)", Program.MSAccessCon);
                            SqlCmd.Parameters.AddWithValue("@vsname", dr["name"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsgender", dr["gender"].ToString());
                            SqlCmd.Parameters.AddWithValue("@dtDob", Convert.ToDateTime(dr["dob"]));
                            SqlCmd.Parameters.AddWithValue("@vsemailid", dr["email"].ToString());
                            SqlCmd.Parameters.AddWithValue("@vsmobileno", dr["mobile"].ToString());
                            SqlCmd.Parameters.AddWithValue("@pklemployeeid", Convert.ToInt32(dr["employeeId"]));
                        }
                        SqlCmd.Connection = Program.MSAccessCon;
                        SqlCmd.ExecuteNonQuery();
                        prog.Value = prog.Value + 1;
                    }
                    catch
                    {
                        outRow = outRow + 1;
                    }
                }
            }
            Program.CloseConnection();
            return outRow;
        }

        /// <summary>
        /// Replaces efBatchDtls in the same way as InsertUpdateBatchDetails, adding shiftStartTime
        /// and shiftEndTime as text of up to 20 characters at positions 5 and 6. The Employee
        /// branch of GetLearnersAttendanceDetails reads these values to build its shift window.
        /// </summary>
        public bool InsertUpdateBatchWithShiftDetails(DataTable dtBatchesWithShift)
        {
            OleDbTransaction MSAccessTran = null;
            Program.OpenConnection();
            MSAccessTran = Program.MSAccessCon.BeginTransaction();
            try
            {
                if (dtBatchesWithShift.Rows.Count > 0)
                {
                    OleDbCommand delCmd = new OleDbCommand("DELETE * FROM efBatchDtls", Program.MSAccessCon);
                    delCmd.Transaction = MSAccessTran;
                    delCmd.ExecuteNonQuery();
                    using (var command = new OleDbCommand("Insert Into efBatchDtls(pklBatchId,vsBatchName,fklCourseId,dtStartDate,dtEndDate,shiftStartTime,shiftEndTime) values(@pklBatchId,@vsBatchName,@fklCourseId,@dtStartDate,@dtEndDate,@shiftStartTime,@shiftEndTime) ", Program.MSAccessCon))
                    {
                        OleDbParameter[] parameters =
                                            {
                                               new OleDbParameter("@pklBatchId",OleDbType.Integer,4,"pklBatchId"),
                                               new OleDbParameter("@vsBatchName",OleDbType.VarChar,100,"vsBatchName"),
                                               new OleDbParameter("@fklCourseId",OleDbType.Integer,4,"fklCourseId"),
                                               new OleDbParameter("@dtStartDate",OleDbType.Date),
                                               new OleDbParameter("@dtEndDate",OleDbType.Date),
                                               new OleDbParameter("@shiftStartTime",OleDbType.VarChar,20,"shiftStartTime"),
                                               new OleDbParameter("@shiftEndTime",OleDbType.VarChar,20,"shiftEndTime")
                                             };
                        command.Transaction = MSAccessTran;
                        command.Parameters.AddRange(parameters);
                        Program.OpenConnection();
                        command.Prepare();
                        for (int rows = 0; rows < dtBatchesWithShift.Rows.Count; rows++)
                        {
                            for (int cols = 0; cols < dtBatchesWithShift.Columns.Count; cols++)
                            {
                                command.Parameters[cols].Value = dtBatchesWithShift.Rows[rows][cols];
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    MSAccessTran.Commit();
                }
            }
            catch { MSAccessTran.Rollback(); return false; }
            finally
            {
                Program.CloseConnection();
            }
            return true;
        }
        /// <summary>
        /// Executes whatever statement text it is given. It returns 1 when execution succeeds,
        /// whatever the number of rows affected, and -1 on any error; 0 is never returned.
        /// </summary>
        public int UpdateDB(string query)
        {
            int retValue = 0;
            Program.OpenConnection();
            OleDbCommand SqlCmd = new OleDbCommand(query, Program.MSAccessCon);
            try
            {
                SqlCmd.ExecuteNonQuery();
                retValue = 1;
            }
            catch
            {
                retValue = -1;
            }
            Program.CloseConnection();
            return retValue;
        }
        #endregion
    }

}
