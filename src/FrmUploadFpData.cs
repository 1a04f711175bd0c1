/*
 * Uploads locally stored fingerprint records for learners or employees to a REST service, in
 * packets of at most PacketSize records. When the form loads, and whenever the radio selection
 * changes, a status query fills in the ready-to-upload count; the upload button is enabled only
 * when that count is positive. Clicking upload fetches the pending rows for the chosen person
 * type. The matching Upload*Begin method then serialises each packet to JSON, POSTs it, and passes
 * the server's reply table to Update*FpData, which writes the upload status back to the local
 * records. Every step reports into the log list through AddMessage, and all work runs
 * synchronously on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Newtonsoft.Json;
using System.Drawing;
using DalveLor.Properties;

namespace DalveLor
{
    public partial class FrmUploadFpData : Form
    {
        /// <summary>
        /// Most rows sent in one POST; for example, 23 pending rows go out as packets of 10, 10 and
        /// 3.
        /// </summary>
        private const int PacketSize = 10;

        /// <summary>
        /// Set when the initial status query fails; FrmUploadFpData_Shown reads it to close the
        /// form once it has appeared.
        /// </summary>
        private bool isExit;
        /// <summary>
        /// Chooses which status query, data query, upload loop and endpoint are used; it starts as
        /// Learner to match rbLearner being checked in the designer.
        /// </summary>
        private PersonType personType;
        
        private FrmMain frmMain;

        public FrmUploadFpData(FrmMain frmMain)
        {
            InitializeComponent();

            isExit = false; // used for error occurred while retrieving data

            this.frmMain = frmMain;
            // Kept in step with the radio buttons by their CheckedChanged handlers, which reassign
            // this field on every selection change.
            personType = PersonType.Learner;
        }



        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        // form load
        // check upload status
        private void FrmUploadFpData_Load(object sender, EventArgs e)
        {
            // A failure here keeps the form from being used: the upload button stays disabled and
            // the Shown handler closes the form after the message box.
            try
            {
                ShowLearnerFPUploadStatus();
            }
            catch (Exception ex)
            {
                isExit = true;
                btnUpload.Enabled = false;
                MessageBox.Show("An error occurred while retrieving fingerprint status.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // retrieve fingerprint upload status for learners
        private void ShowLearnerFPUploadStatus()
        {
            // Throws if the status table is empty or lacks the ReadyToUpload column; the caller
            // catches and reports it.
            DataTable dt = new DataTable();
            GetMaster oGetMaster = new GetMaster();
            // Disabled first so that any failure below, or a count of zero, leaves the button off;
            // only a positive count turns it back on.
            btnUpload.Enabled = false;

            try
            {
                // Filtered by the current course and batch, unlike the employee status query,
                // which takes no arguments.
                dt = oGetMaster.GetFingerprintUploadStatus(Program.courseId, Program.batchId);
                lblReadyToUpload.Text = "Ready to upload fingerprints: " + dt.Rows[0]["ReadyToUpload"].ToString();
                
                if(Convert.ToInt32(dt.Rows[0]["ReadyToUpload"].ToString()) > 0)
                    btnUpload.Enabled = true;
            }
            catch
            {
                // Rethrown unchanged so that each caller shows its own message and decides whether
                // the form closes.
                throw; // send to caller method
            }
        }
        
        // upload fingerprint data of learners
        private void UploadLearnerFPBegin(DataTable dtFpData)
        {
            // i is the row index across the whole table and is never reset, while j counts rows in
            // the current packet; the caller has already ensured the table has at least one row,
            // so the first inner pass is safe.
            int currentPacket = 1, i = 0;

            do
            {
                // A new list per packet, so each POST carries only the rows gathered in this pass
                // of the outer loop.
                List<LearnerFPDetails> lFpData = new List<LearnerFPDetails>();
                int j = 0;

                do
                {
                    LearnerFPDetails fpDetail = new LearnerFPDetails();

                    try
                    {
                        // The solar learner id is sent as learnerId; UpdateLearnerFpData maps it
                        // back to the local id when the reply arrives.
                        fpDetail.learnerId = Convert.ToInt64(dtFpData.Rows[i]["solarLearnerId"]);
                        fpDetail.formNo = dtFpData.Rows[i]["vsFormNo"].ToString();
                        fpDetail.fingerId = Convert.ToInt64(dtFpData.Rows[i]["fklFingerId"].ToString());
                        fpDetail.fingerTag = dtFpData.Rows[i]["vsFingerTag"].ToString();
                        fpDetail.fpData = dtFpData.Rows[i]["vsFPData"].ToString();
                        // Reparsed through a string and reformatted to a fixed pattern, so the
                        // server gets the same layout whatever the local date format is.
                        fpDetail.captureDate = Convert.ToDateTime(dtFpData.Rows[i]["dtCaptureDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        // Sent as 1 or 0 rather than as a JSON boolean.
                        fpDetail.usedForAttendance = Convert.ToBoolean(dtFpData.Rows[i]["bUsedForAttendance"].ToString()) ? 1 : 0;
                        fpDetail.personRole = PersonType.Learner.ToString();
                        fpDetail.courseId = Convert.ToInt64(dtFpData.Rows[i]["fklCourseId"]);
                        fpDetail.batchId = Convert.ToInt64(dtFpData.Rows[i]["fklBatchId"]);
                        fpDetail.centerId = Convert.ToInt64(Program.centerId);
                        // Path pattern is
                        // StartupPath\courseId\batchId\Fingerprint\formNo_fingerTag.jpg; for
                        // course 5, batch 12, form F1 and tag RT it ends in
                        // 5\12\Fingerprint\F1_RT.jpg.
                        fpDetail.fpImage = Convert.ToBase64String(GetFingerprintImage(Application.StartupPath + "\\" + fpDetail.courseId + "\\" + fpDetail.batchId 
                            + "\\Fingerprint\\" + fpDetail.formNo + "_" + fpDetail.fingerTag + ".jpg"));
                    }

                    catch (Exception ex)
                    {
                        AddMessage("Could not retrieve fingerprint data of Learner Code: " + dtFpData.Rows[i]["vsLearnerCode"].ToString(), Color.Red);
                        AddMessage(ex.Message, Color.Red);
                        // Leaves the whole method, so no further packets are sent; the current
                        // partial packet is also dropped, and btnUpload_Click's finally block
                        // still logs the finish time.
                        return;
                    }

                    lFpData.Add(fpDetail);
                    i++; j++;

                } while (j < PacketSize && i < dtFpData.Rows.Count);

                DataTable dtFpDataReceived = new DataTable();

                try
                {
                    // currentPacket is advanced in this message even if the POST later fails, so
                    // packet numbers in the log stay sequential.
                    AddMessage("Uploading packet: " + currentPacket++ + " containing " + lFpData.Count + 
                        " fingerprint(s) data...", Color.Black);
                    
                    RestClient oRestClient = new RestClient();
                    oRestClient.EndPoint = Program.restAPIUrl + "batches/" + Program.batchId + "/fingerPrintData";
                    oRestClient.Method = HttpVerb.POST;
                    oRestClient.PostData = JsonConvert.SerializeObject(lFpData);

                    var json = oRestClient.MakeRequest(); // call webservice

                    // A non-200 reply skips to the next packet; in a do-while, continue jumps to
                    // the loop condition, and since i has already moved past these rows they are
                    // not retried in this run.
                    if (oRestClient.statusCode != 200)
                    {
                        AddMessage(oRestClient.statusMessage, Color.Red);
                        continue;
                    }

                    // The reply is expected to be a JSON array of row objects; each row carries
                    // the forceDownload and uploaded flags that UpdateLearnerFpData reads.
                    dtFpDataReceived = JsonConvert.DeserializeObject<DataTable>(json);
                    if (dtFpDataReceived == null || dtFpDataReceived.Rows.Count <= 0)
                    {
                        AddMessage("No response was received from the server.", Color.Red);
                        AddMessage("", Color.Red);
                        continue;
                    }
                }

                catch (Exception ex)
                {
                    AddMessage("An error occurred while uploading fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                    continue;
                }

                // update local upload status
                try
                {
                    int uploadCount = UpdateLearnerFpData(dtFpDataReceived);

                    // UpdateLearnerFpData counts only rows it stored successfully, so any row that
                    // failed or carried neither flag makes the counts differ and turns this packet
                    // into an error entry.
                    if (uploadCount != dtFpDataReceived.Rows.Count)
                        throw new Exception("Please download fingerprint data manually.");

                    AddMessage(uploadCount + " records were uploaded successfully!.", Color.Green);
                }
                catch (Exception ex)
                {
                    AddMessage("An error occurred while updating fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                }
            } while (i < dtFpData.Rows.Count);
        }

        /// <summary>
        /// Returns the saved JPEG bytes when the file exists; otherwise it encodes the built-in
        /// ImageNotAvailable resource as JPEG, so every record still carries an image.
        /// </summary>
        private byte[] GetFingerprintImage(string filePath)
        {
            if(File.Exists(filePath))
                return File.ReadAllBytes(filePath);
            else
            {
                using (Image bitMap = Resources.ImageNotAvailable)
                using(MemoryStream ms = new MemoryStream())
                {
                    bitMap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }

        // add message to upload log
        private void AddMessage(String strMes, Color color) 
        {
            ListViewItem item1 = new ListViewItem(strMes);
            item1.ForeColor = color;
            
            LogList.Items.Add(item1);
            // Forces an immediate repaint, because the upload runs on the UI thread and the log
            // would otherwise show nothing until the click handler returned.
            LogList.Update();
            this.Update();
        }

        private void FrmUploadFpData_Shown(object sender, EventArgs e)
        {
            // Runs after Load, so a status failure there shows its message box and then the form
            // closes as soon as it appears.
            if (isExit)
                Close();
        }

        private void btnCloseLog_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Only used to tell the user how many packets to expect; the upload loops compute
            // packet boundaries on their own.
            int noOfPacket = 0;

            try
            {
                expPanelFormUploadLog.Visible = true;
                // Close stays disabled while the upload runs and is re-enabled in the finally
                // block, including after early returns.
                btnClose.Enabled = false;
                expPanelFormUploadLog.BringToFront();
                // Enlarges the log panel from its designer height of 30 so that it covers most of
                // the form during the upload.
                expPanelFormUploadLog.Height = 505;
                expPanelFormUploadLog.Width = 657;
                
                AddMessage("Fingerprint data uploading started at " + DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);

                GetMaster oGetMaster = new GetMaster();
                DataTable dt = new DataTable();

                try
                {
                    if (personType == PersonType.Learner)
                    {
                        AddMessage("Retrieving learners' fingerprint data...", Color.Black);
                        dt = oGetMaster.GetFingerprintDataForUpload(Program.courseId, Program.batchId);
                    }
                    else
                    {
                        AddMessage("Retrieving employees' fingerprint data...", Color.Black);
                        dt = oGetMaster.GetEmployeeFingerprintDataForUpload();
                    }
                }
                catch (Exception ex)
                {
                    AddMessage("An error occurred while retrieving fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                    return;
                }

                // An empty result ends the run here, which also protects the upload loops, since
                // they read row 0 before checking the count.
                if (dt == null || dt.Rows.Count <= 0)
                {
                    AddMessage("No fingerprint data is found for upload.", Color.Red);
                    return;
                }

                AddMessage(dt.Rows.Count + " fingerprints data is found for upload.", Color.Black);

                if (dt.Rows.Count > PacketSize)
                    AddMessage("Note: Maximum " + PacketSize + " fingerprint data will be uploaded in a packet.", Color.Black);

                // Ceiling division: 23 rows give (23 + 9) / 10 = 3 packets, and 20 rows give 29 /
                // 10 = 2.
                noOfPacket = (dt.Rows.Count + PacketSize - 1) / PacketSize;
                AddMessage("Total " + noOfPacket + " packet(s) will be sent.", Color.Black);
                AddMessage("", Color.Black);

                if (personType == PersonType.Learner)
                    UploadLearnerFPBegin(dt);
                else
                    UploadEmployeesFPBegin(dt);
            }
            finally
            {
                AddMessage("Fingerprint data uploading finished at " + DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                btnClose.Enabled = true;
            }
        }

        // change person type
        private void rbLearner_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both radio handlers branch on rbLearner.Checked, so either one sets the same
                // person type and status, whichever control raised the event.
                if (rbLearner.Checked)
                {
                    personType = PersonType.Learner;
                    ShowLearnerFPUploadStatus();
                }
                else
                {
                    personType = PersonType.Employee;
                    ShowEmployeeFPUploadStatus();
                }
            }
            catch(Exception ex)
            {
                // Unlike a failure during Load, a failure here only disables the upload button and
                // keeps the form open.
                btnUpload.Enabled = false;
                MessageBox.Show("An error occurred while retrieving fingerprint status.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // change person type
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same logic as rbLearner_CheckedChanged; when the selection changes both events
                // fire, so the status query runs twice with the same outcome.
                if (rbLearner.Checked)
                {
                    personType = PersonType.Learner;
                    ShowLearnerFPUploadStatus();
                }
                else
                {
                    personType = PersonType.Employee;
                    ShowEmployeeFPUploadStatus();
                }
            }
            catch (Exception ex)
            {
                btnUpload.Enabled = false;
                MessageBox.Show("An error occurred while retrieving fingerprint status.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // update fingerprint of learners uploaded
        private int UpdateLearnerFpData(DataTable dtFpDataReceived)
        {
            // Counts only rows written locally without error; a row that throws is skipped
            // silently and simply not counted.
            int successCount = 0;
            foreach (DataRow dr in dtFpDataReceived.Rows)
            {
                GetMaster oGetMaster = new GetMaster();
               
                // forceDownload takes priority over uploaded; in that case the server's fpData
                // overwrites the local template as well as setting the upload status.
                if(Convert.ToBoolean(dr["forceDownload"]))
                {
                    try
                    {
                        // The reply carries the solar learner id that was sent, so it is mapped
                        // back to the local learner id before updating.
                        long learnerId = oGetMaster.getLearnerIdFromSolarLearnerId(dr["learnerId"].ToString());
                        int fingerId = Convert.ToInt32(dr["fingerId"]);
                        int learnerFingerId = Convert.ToInt32(dr["learnerFingerId"]);
                        DateTime uploadDate = Convert.ToDateTime(dr["uploadDate"]);
                        string fpData = dr["fpData"].ToString();

                        oGetMaster.UpdateFingerprint(learnerId, fingerId, true, learnerFingerId, uploadDate, fpData, PersonType.Learner); // updated
                        successCount++;
                    }
                    catch
                    {

                    }
                }
                
                else if (Convert.ToBoolean(dr["uploaded"]))
                {
                    try
                    {
                        long learnerId = oGetMaster.getLearnerIdFromSolarLearnerId(dr["learnerId"].ToString());
                        int fingerId = Convert.ToInt32(dr["fingerId"]);
                        int learnerFingerId = Convert.ToInt32(dr["learnerFingerId"]);
                        DateTime uploadDate = Convert.ToDateTime(dr["uploadDate"]);

                        oGetMaster.UpdateFingerprintUploadStatus(learnerId, fingerId, true, learnerFingerId, uploadDate, PersonType.Learner); // updated
                        successCount++;
                    }
                    catch
                    {
                    }
                }
            }
            

            // Rows with neither flag set are not counted, so the caller's count check treats them
            // as failures.
            return successCount;
        }

        private int UpdateEmployeeFpData(DataTable dtFpDataReceived)
        {
            int successCount = 0;
            foreach (DataRow dr in dtFpDataReceived.Rows)
            {
                GetMaster oGetMaster = new GetMaster();
                // Only rows flagged as uploaded are stored; there is no forceDownload branch for
                // employees.
                if (Convert.ToBoolean(dr["uploaded"])) // uploaded
                {
                    try
                    {
                        // Employee replies use the employee id sent in the learnerId field
                        // directly, with no id mapping.
                        long learnerId = Convert.ToInt32(dr["learnerId"].ToString());
                        int fingerId = Convert.ToInt32(dr["fingerId"]);
                        int learnerFingerId = Convert.ToInt32(dr["learnerFingerId"]);
                        DateTime uploadDate = Convert.ToDateTime(dr["uploadDate"]);

                        oGetMaster.UpdateFingerprintUploadStatus(learnerId, fingerId, true, learnerFingerId, uploadDate, PersonType.Employee); // updated
                        successCount++;
                    }
                    catch
                    {

                    }
                }
            }

            return successCount;
        }

        // retrieve fingerprint upload status for employees
        private void ShowEmployeeFPUploadStatus()
        {
            DataTable dt = new DataTable();
            GetMaster oGetMaster = new GetMaster();
            btnUpload.Enabled = false;

            try
            {
                // The parameterless overload serves employees; a failure or missing row leaves the
                // upload button disabled and is rethrown to the caller.
                dt = oGetMaster.GetFingerprintUploadStatus();
                lblReadyToUpload.Text = "Ready to upload fingerprints: " + dt.Rows[0]["ReadyToUpload"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["ReadyToUpload"].ToString()) > 0)
                    btnUpload.Enabled = true;
            }
            catch
            {
                throw; // send to caller method
            }
        }

        // upload fingerprint data of employees
        private void UploadEmployeesFPBegin(DataTable dtFpData)
        {
            // Same packet loop as UploadLearnerFPBegin, but it builds EmployeeFPDetails records
            // and posts them to the employees endpoint.
            int currentPacket = 1, i = 0;

            do
            {
                List<EmployeeFPDetails> lFpData = new List<EmployeeFPDetails>();
                int j = 0;

                do
                {
                    EmployeeFPDetails fpDetail = new EmployeeFPDetails();

                    try
                    {
                        // The employee primary key is sent in the learnerId field of the payload.
                        fpDetail.learnerId = Convert.ToInt64(dtFpData.Rows[i]["pklemployeeid"]);
                        fpDetail.fingerId = Convert.ToInt64(dtFpData.Rows[i]["fklFingerId"].ToString());
                        fpDetail.captureDate = Convert.ToDateTime(dtFpData.Rows[i]["dtCaptureDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        fpDetail.usedForAttendance = Convert.ToBoolean(dtFpData.Rows[i]["bUsedForAttendance"].ToString()) ? 1 : 0;
                        // Each record is sent marked as not yet uploaded, with the current local
                        // time as its upload date.
                        fpDetail.uploaded = 0;
                        fpDetail.uploadDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        fpDetail.centerId = Convert.ToInt64(Program.centerId);
                        fpDetail.batchId = Program.batchId;
                        fpDetail.personRole = PersonType.Employee.ToString();
                        fpDetail.fpData = dtFpData.Rows[i]["vsFPData"].ToString();
                        fpDetail.fpImage = dtFpData.Rows[i]["vsFPData"].ToString();
                    }

                    catch (Exception ex)
                    {
                        AddMessage("Could not retrieve fingerprint data of Employee: " + dtFpData.Rows[i]["vsname"].ToString() 
                            + "(" + dtFpData.Rows[i]["pklemployeeid"].ToString() + ")", Color.Red);
                        AddMessage(ex.Message, Color.Red);
                        // A bad row ends the entire employee upload; rows already sent in earlier
                        // packets keep their status.
                        return;
                    }

                    lFpData.Add(fpDetail);
                    i++; j++;

                } while (j < PacketSize && i < dtFpData.Rows.Count);

                DataTable dtFpDataReceived = new DataTable();

                try
                {
                    AddMessage("Uploading packet: " + currentPacket++ + " containing " + lFpData.Count + 
                        " fingerprint(s) data...", Color.Black);
                    
                    RestClient oRestClient = new RestClient();
                    // The batch id is part of the URL even for employees, taken from the same
                    // Program.batchId used for learners.
                    oRestClient.EndPoint = Program.restAPIUrl + "employees/batch/" + Program.batchId + "/fingerPrintData";
                    oRestClient.Method = HttpVerb.POST;
                    oRestClient.PostData = JsonConvert.SerializeObject(lFpData);

                    var json = oRestClient.MakeRequest(); // call webservice

                    if (oRestClient.statusCode != 200)
                    {
                        AddMessage(oRestClient.statusMessage, Color.Red);
                        continue;
                    }

                    dtFpDataReceived = JsonConvert.DeserializeObject<DataTable>(json);
                    if (dtFpDataReceived == null || dtFpDataReceived.Rows.Count <= 0)
                    {
                        AddMessage("No response was received from the server.", Color.Red);
                        AddMessage("", Color.Red);
                        continue;
                    }
                }

                catch (Exception ex)
                {
                    AddMessage("An error occurred while uploading fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                    continue;
                }

                // update local upload status
                try
                {
                    int uploadCount = UpdateEmployeeFpData(dtFpDataReceived);

                    // Any row that was not stored locally, or that was not flagged as uploaded,
                    // makes the counts differ and logs this packet as a failure.
                    if (uploadCount != dtFpDataReceived.Rows.Count)
                        throw new Exception("Please download fingerprint data manually.");

                    AddMessage(uploadCount + " records were uploaded successfully!.", Color.Green);
                }
                catch (Exception ex)
                {
                    AddMessage("An error occurred while updating fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                }
            } while (i < dtFpData.Rows.Count);
        }
    }
}
