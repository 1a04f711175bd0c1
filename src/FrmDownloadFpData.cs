/*
 * Lets the user pick learners or employees from a checked list and pulls each one's fingerprint
 * records from a REST service into local storage through GetMaster, logging progress in a side
 * list. The personType field, set by the two radio-button handlers, decides which of the two
 * stacked ListViews every other handler reads and writes, and switching reloads that list from
 * GetMaster or EmployeeFingerprint. Rows are checked by hand, with Select/Deselect All, or by a
 * From/To range that ValidateInput checks first. Download then walks the checked rows one by one
 * on the UI thread, sending one GET per person, saving each returned row and stepping a progress
 * bar whose maximum is the checked count. A failure for one person is written to the log and the
 * loop moves on to the next.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalveLor
{
    public partial class FrmDownloadFpData : Form
    {
        /// <summary>
        /// Read only in the Shown handler, where true closes the form as soon as it appears; the
        /// constructor starts it false.
        /// </summary>
        bool isExit;
        /// <summary>
        /// Selects which list the handlers act on: the select-all box, the range link, the download
        /// button, ValidateInput and ShowDownloadStatus all branch on it, so it has to change
        /// together with which list is visible.
        /// </summary>
        PersonType personType;
        FrmMain frmMain;
        const int PacketSize = 10;

        /// <summary>
        /// The initial Learner value agrees with the designer, where rbLearner starts checked.
        /// </summary>
        public FrmDownloadFpData(FrmMain frmMain)
        {
            InitializeComponent();
            isExit = false;
            personType = PersonType.Learner;
            this.frmMain = frmMain;
        }

        /// <summary>
        /// Both radio handlers branch on rbLearner.Checked rather than on which button raised the
        /// event, so whichever of them runs, the form ends in the state that matches the buttons. A
        /// switch raises CheckedChanged on both buttons, so each handler reloads the target list.
        /// </summary>
        private void rbLearner_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before personType changes: clearing chkSelectAll raises its handler, which
            // unchecks rows in the list that is still current, and the reload below then empties
            // both lists anyway.
            ClearSearchbox();
            if (rbLearner.Checked)
            {
                personType = PersonType.Learner;
                
                // The two ListViews share the same location and size, so z-order and the Visible
                // flags set by ShowLearners decide which one the user sees.
                lstEmployees.SendToBack();
                lstlearners.BringToFront();

                try
                {
                    // Load errors are caught here and shown, leaving the list empty instead of
                    // letting the exception escape the event handler.
                    ShowLearners();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                personType = PersonType.Employee;
                
                lstlearners.SendToBack();
                lstEmployees.BringToFront();

                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message,
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                
            }
        }

        /// <summary>
        /// Does the same work as rbLearner_CheckedChanged step for step, so the two stay
        /// interchangeable.
        /// </summary>
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            ClearSearchbox();
            if (rbLearner.Checked)
            {
                lstEmployees.SendToBack();
                lstlearners.BringToFront();

                personType = PersonType.Learner;

                try
                {
                    ShowLearners();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                personType = PersonType.Employee;

                lstlearners.SendToBack();
                lstEmployees.BringToFront();

                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message,
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                
            }
        }

        /// <summary>
        /// The designer sets rbLearner.Checked before it wires CheckedChanged, so no handler fires
        /// during InitializeComponent; this call is what fills the learner list the first time.
        /// </summary>
        private void FrmDownloadFpData_Load(object sender, EventArgs e)
        {
            try
            {
                ShowLearners();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only closes when isExit is true; with the constructor's false the form stays open.
        /// </summary>
        private void FrmDownloadFpData_Shown(object sender, EventArgs e)
        {
            if (isExit)
                Close();
        }

        /// <summary>
        /// Resetting the range and select-all controls keeps old From/To numbers from being applied
        /// to the other list.
        /// </summary>
        private void ClearSearchbox()
        {
            txtFrom.Text = "";
            txtTo.Text = "";
            chkSelectAll.Checked = false;
        }

        /// <summary>
        /// Copies the box state onto every row of the current list only; the other list keeps its
        /// checks. Setting the box from code, as ClearSearchbox and lnkSelect do, also runs this
        /// handler.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (personType == PersonType.Learner)
            {
                foreach (ListViewItem item in lstlearners.Items)
                {
                    item.Checked = chkSelectAll.Checked;
                }
            }
            else
            {
                foreach (ListViewItem item in lstEmployees.Items)
                {
                    item.Checked = chkSelectAll.Checked;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs synchronously on the UI thread, so the window repaints during the loop only through
        /// the Update calls in AddMessage.
        /// </summary>
        private void DownloadLearnerFPData()
        {
            String learnerName, solarLearnerId;

            foreach (ListViewItem item in lstlearners.CheckedItems)
            {
                // Indexes follow the value order built in ShowLearners: 2 is vsCertName and 6 is
                // solarLearnerId, which the URL needs.
                learnerName = item.SubItems[2].Text;
                solarLearnerId = item.SubItems[6].Text;

                AddMessage("Downloading fingerprint data for " + learnerName, Color.Black);

                // A fresh client per person, so each request has its own endpoint and status
                // fields.
                RestClient rc = new RestClient();
                // Plain concatenation with no separator added before learners; for example, id 42
                // gives restAPIUrl followed by learners/42/fingerPrintData.
                rc.EndPoint = Program.restAPIUrl + "learners/" + solarLearnerId + "/fingerPrintData";
                rc.Method = HttpVerb.GET;

                string response = "";

                try
                {

                    response = rc.MakeRequest();
                    // Any status other than 200 logs the server message and skips to the next
                    // person; the finally below still advances the bar.
                    if (rc.statusCode != 200)
                    {
                        AddMessage(rc.statusMessage, Color.Red);
                        continue;
                    }

                    // The response is read as a JSON array of objects, which Json.NET turns into a
                    // table with one column per property; a JSON null gives a null table, handled
                    // just below.
                    DataTable dt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(response);
                    if (dt == null || dt.Rows.Count <= 0)
                    {
                        AddMessage("No fingerprint data are available for downloading.", Color.Black);
                        continue;
                    }

                    GetMaster gm = new GetMaster();
                    // Each row is saved in its own try, so one failing row is logged and the
                    // remaining rows are still saved.
                    foreach (DataRow dr in dt.Rows)
                    {
                        try
                        {
                            gm.SaveLearnerFpData(dr);
                        }
                        catch (Exception ex)
                        {
                            AddMessage("An error occurred while saving fingerprint data.", Color.Red);
                            AddMessage(ex.Message, Color.Red);
                        }

                    }

                    // The count is the number of rows received, including any whose save failed
                    // above.
                    AddMessage(dt.Rows.Count + " fingerprint records are saved.", Color.Black);

                }
                catch (Exception ex)
                {
                    AddMessage("An error occurred while downloading fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                }
                finally
                {
                    // One step per checked person whatever the outcome; with Maximum set to the
                    // checked count in btnDownLoad_Click, the bar ends exactly full and Value
                    // never passes Maximum.
                    prgDownload.Value = prgDownload.Value + 1;
                }
            }
        }
  
        /// <summary>
        /// Clears every check in both lists first, so the range replaces any earlier selection
        /// instead of adding to it.
        /// </summary>
        private void lnkSelect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            chkSelectAll.Checked = false;

            foreach (ListViewItem item in lstlearners.Items)
                item.Checked = false;

            foreach (ListViewItem item in lstEmployees.Items)
                item.Checked = false;

            int fromValue, toValue;
            // On failure ValidateInput has already shown its message and moved focus, so the rows
            // simply stay unchecked.
            if (!ValidateInput(out fromValue, out toValue))
                return;

            if (personType == PersonType.Learner)
            {
                // From and To are 1-based Sr No. values and the loop is inclusive: From 3, To 5
                // checks indexes 2, 3 and 4. ValidateInput keeps both within 1 to Items.Count, so
                // every index is in range.
                for (int i = fromValue - 1; i <= toValue - 1; i++)
                {
                    lstlearners.Items[i].Checked = true;
                }
            }
            else
            {
                for (int i = fromValue - 1; i <= toValue - 1; i++)
                {
                    lstEmployees.Items[i].Checked = true;
                }
            }
        }

        /// <summary>
        /// Value goes back to 0 before the next run sets a new Maximum; the designer already starts
        /// both controls hidden.
        /// </summary>
        private void HideProgressControls()
        {
            lblMessage.Visible = false;
            lblMessage.Text = "";

            prgDownload.Value = 0;
            prgDownload.Visible = false;
        }

        /// <summary>
        /// Clears both lists so no rows of the other kind remain and Sr No. restarts at 1.
        /// </summary>
        private void ShowLearners()
        {
            GetMaster gm = new GetMaster();
            DataTable dt = new DataTable();

            lstlearners.Items.Clear();
            lstEmployees.Items.Clear();

            lstlearners.Visible = true;
            lstEmployees.Visible = false;

            try
            {
                // The bare rethrow passes the original exception and stack up to the callers,
                // which each show it in a message box.
                dt = gm.GetLearnersForFingerprintEnrollment(Program.batchId);
            }
            catch
            {
                throw;
            }

            int srNo = 1;
            ListViewItem lvi;

            foreach (DataRow dr in dt.Rows)
            {
                // Seven values per row but only three columns, so only Sr No., code and name show.
                // Index 3 is a blank status slot written by ShowDownloadStatus, and 4 to 6 carry
                // ids, with 6 read by DownloadLearnerFPData.
                lvi = new ListViewItem(new string[] {srNo.ToString(), 
                                                    dr["vsLearnerCode"].ToString(), 
                                                    dr["vsCertName"].ToString(), "",
                                                    dr["pklLearnerId"].ToString(),
                                                    dr["vsFormNo"].ToString(),
                                                    dr["solarLearnerId"].ToString()});
                lstlearners.Items.Add(lvi);
                // Sr No. equals the row index plus one, which is what the From/To range relies on.
                srNo++;
            }
        }

        /// <summary>
        /// Same flow as DownloadLearnerFPData, but keyed on the employee id and saved with
        /// SaveEmployeeFpData.
        /// </summary>
        private void DownloadEmployeeFPData()
        {
            String employeeName, employeeId;

            foreach (ListViewItem item in lstEmployees.CheckedItems)
            {
                // From ShowEmployees: index 1 is vsName and index 2 is pklemployeeid.
                employeeName = item.SubItems[1].Text;
                employeeId = item.SubItems[2].Text;

                AddMessage("Downloading fingerprint data for " + employeeName, Color.Black);

                RestClient rc = new RestClient();
                rc.EndPoint = Program.restAPIUrl + "employees/" + employeeId + "/fingerPrintData";
                rc.Method = HttpVerb.GET;

                string response = "";

                try
                {
                    response = rc.MakeRequest();
                    if (rc.statusCode != 200)
                    {
                        AddMessage(rc.statusMessage, Color.Red);
                        // As for learners, the run goes on with the next checked employee. The
                        // finally still advances the bar once for this one.
                        continue;
                    }

                    DataTable dt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(response);
                    if (dt == null || dt.Rows.Count <= 0)
                    {
                        AddMessage("No fingerprint data of selected employees are available.", Color.Black);
                        continue;
                    }

                    GetMaster gm = new GetMaster();
                    foreach (DataRow dr in dt.Rows)
                    {
                        try
                        {
                            gm.SaveEmployeeFpData(dr);
                        }
                        catch (Exception ex)
                        {
                            AddMessage("An error occurred while saving fingerprint data.", Color.Red);
                            AddMessage(ex.Message, Color.Red);
                        }
                    }

                    AddMessage(dt.Rows.Count + " fingerprint records are saved.", Color.Black);

                }
                catch (Exception ex)
                {
                    AddMessage("An error occurred while downloading fingerprint data.", Color.Red);
                    AddMessage(ex.Message, Color.Red);
                }
                finally
                {
                    prgDownload.Value = prgDownload.Value + 1;
                }
            }
        }

        /// <summary>
        /// Each branch checks for a selection before touching the log or progress controls, so an
        /// empty selection leaves the previous log in place.
        /// </summary>
        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            if (personType == PersonType.Learner)
            {
                if (lstlearners.CheckedItems.Count <= 0)
                {
                    MessageBox.Show("Select learners from the list whose fingerprint data you want to download.",
                                     Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // try/finally with no catch: the download loop catches per person, and anything
                // thrown outside it still gets the finish lines and the hidden progress controls
                // before propagating.
                try
                {
                    LogList.Items.Clear();

                    AddMessage("Fingerprint data downloading started at ", Color.Black);
                    // The stamp uses the current culture's month abbreviation and AM/PM designator
                    // with a 12-hour clock.
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                    AddMessage("", Color.Black);

                    lblMessage.Visible = true;
                    lblMessage.Text = "Connecting to the server...";
                    // Update forces an immediate repaint, needed because the download keeps the
                    // message loop busy until it finishes.
                    lblMessage.Update();

                    prgDownload.Value = 0;
                    prgDownload.Visible = true;
                    // Maximum equals the number of per-person steps the download loop makes, which
                    // keeps Value within range.
                    prgDownload.Maximum = lstlearners.CheckedItems.Count;
                    prgDownload.Update();

                    DownloadLearnerFPData();
                }
                finally
                {
                    AddMessage("", Color.Black);
                    AddMessage("Fingerprint data downloading finished at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);

                    HideProgressControls();
                    
                }
            }
            else
            {
                if (lstEmployees.CheckedItems.Count <= 0)
                {
                    MessageBox.Show("Select learners from the list whose fingerprint data you want to download.",
                                     Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    LogList.Items.Clear();
                    AddMessage("Fingerprint data downloading started at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                    AddMessage("", Color.Black);

                    lblMessage.Visible = true;
                    lblMessage.Text = "Connecting to the server...";
                    lblMessage.Update();

                    prgDownload.Value = 0;
                    prgDownload.Visible = true;
                    prgDownload.Maximum = lstEmployees.CheckedItems.Count;

                    DownloadEmployeeFPData();
                }
                finally
                {
                    AddMessage("", Color.Black);
                    AddMessage("Fingerprint data downloading finished at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);

                    HideProgressControls();
                }
            }
        }

        /// <summary>
        /// Appends one coloured line to the log. LogList.Update and this.Update paint it right
        /// away, since callers run long loops on the UI thread without returning to the message
        /// loop.
        /// </summary>
        private void AddMessage(string strMes, Color color)
        {
            ListViewItem lvi = new ListViewItem(strMes);
            lvi.ForeColor = color;
            LogList.Items.Add(lvi);
            LogList.Update();
            this.Update();
        }

        /// <summary>
        /// Same pattern as ShowLearners, but rows come from EmployeeFingerprint and carry three
        /// values, all shown under the three columns.
        /// </summary>
        private void ShowEmployees()
        {
            DataTable dt = new DataTable();

            lstlearners.Items.Clear();
            lstEmployees.Items.Clear();

            lstlearners.Visible = false;
            lstEmployees.Visible = true;

            try
            {
                dt = DalveLor.EmployeeFingerprint.GetEmployeesForFingerprintEnrollment();
            }
            catch
            {
                throw;
            }

            int srNo = 1;
            ListViewItem lvi;

            foreach (DataRow dr in dt.Rows)
            {
                lvi = new ListViewItem(new string[] {srNo.ToString(), 
                                                    dr["vsName"].ToString(),
                                                    dr["pklemployeeid"].ToString()});
                lstEmployees.Items.Add(lvi);
                srNo++;
            }
        }

        /// <summary>
        /// For learners, finds the first checked row whose stored id in SubItems[6] matches, writes
        /// status into the blank SubItems[3] slot, colours the whole row and logs the learner code
        /// followed by the message. Only checked rows are searched, and break stops at the first
        /// match.
        /// </summary>
        private void ShowDownloadStatus(string solarLearnerId, string status, string strMes, Color color)
        {
            if (personType == PersonType.Learner)
            {
                for (int i = 0; i < lstlearners.CheckedItems.Count; i++)
                {
                    if (lstlearners.CheckedItems[i].SubItems[6].Text.Equals(solarLearnerId))
                    {
                        lstlearners.CheckedItems[i].SubItems[3].Text = status;
                        foreach (ListViewItem.ListViewSubItem item in lstlearners.CheckedItems[i].SubItems)
                            item.ForeColor = color;

                        AddMessage(lstlearners.CheckedItems[i].SubItems[1].Text, color);
                        AddMessage(strMes, color);

                        break;
                    }
                }
            }
            else if (personType == PersonType.Employee)
            {
                for (int i = 0; i < lstEmployees.CheckedItems.Count; i++)
                {
                    if (lstEmployees.CheckedItems[i].SubItems[4].Text.Equals(solarLearnerId))
                    {
                        lstEmployees.CheckedItems[i].SubItems[3].Text = status;
                        foreach (ListViewItem.ListViewSubItem item in lstEmployees.CheckedItems[i].SubItems)
                            item.ForeColor = color;

                        AddMessage(lstEmployees.CheckedItems[i].SubItems[1].Text, color);
                        AddMessage(strMes, color);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each with its own message:
        /// list not empty, From present, From numeric and within 1 to Items.Count, the same for To,
        /// then From not above To. With 20 rows, From 0 fails the range check, From 5 with To 3
        /// fails the last check, and From 5 with To 8 passes.
        /// </summary>
        private bool ValidateInput(out int fromValue, out int toValue)
        {
            // Out parameters must be assigned on every path, so both start at 0 and stay 0 on
            // early failures.
            fromValue = 0;
            toValue = 0;

            if (personType == PersonType.Learner && lstlearners.Items.Count <= 0)
            {
                MessageBox.Show("No learner is in the list for selection.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (personType == PersonType.Employee && lstEmployees.Items.Count <= 0)
            {
                MessageBox.Show("No employee is in the list for selection.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
            if (txtFrom.Text.Trim().Length <= 0)
            {
                MessageBox.Show("Enter a number in From field.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }
            try
            {
                // Convert.ToInt32 throws on non-numeric text or on values outside the int range;
                // the bare catch below turns either into the valid-number message.
                fromValue = Convert.ToInt32(txtFrom.Text.Trim());

                if (personType == PersonType.Learner && (fromValue < 1 || fromValue > lstlearners.Items.Count))
                {
                    MessageBox.Show("From value must be between 1 and " + lstlearners.Items.Count + ".",
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFrom.Focus();
                    return false;
                }
                else if (personType == PersonType.Employee && (fromValue < 1 || fromValue > lstEmployees.Items.Count))
                {
                    MessageBox.Show("From value must be between 1 and " + lstEmployees.Items.Count + ".",
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFrom.Focus();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Enter a valid number in From field.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }

            if (txtTo.Text.Trim().Length <= 0)
            {
                MessageBox.Show("Enter a number in To field.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTo.Focus();
                return false;
            }

            try
            {
                toValue = Convert.ToInt32(txtTo.Text.Trim());

                if (personType == PersonType.Learner && (toValue < 1 || toValue > lstlearners.Items.Count))
                {
                    MessageBox.Show("To value must be between 1 and " + lstlearners.Items.Count + ".",
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTo.Focus();
                    return false;
                }
                else if (personType == PersonType.Employee && (toValue < 1 || toValue > lstEmployees.Items.Count))
                {
                    MessageBox.Show("To value must be between 1 and " + lstEmployees.Items.Count + ".",
                                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTo.Focus();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Enter a valid number in To field.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTo.Focus();
                return false;
            }

            // Equal values pass and check a single row.
            if (fromValue > toValue)
            {
                MessageBox.Show("From value must be less than or equal to To value.",
                                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }

            return true;
        }
    }
}
