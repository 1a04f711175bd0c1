/*
 * Lets the user pick learners of the current batch or employees from a checkable list, then
 * downloads each chosen person's attendance from a REST service and hands it to GetMaster for
 * saving. The personType field, set by the radio buttons, decides which of the two overlapping
 * lists most handlers read, fill and tick. Rows are chosen with a From/To range or a select-all
 * box. The Download button resets the log, then DownloadAttendanceData walks the ticked rows one
 * by one: it issues a GET, turns a 200 response's JSON into a DataTable and logs each outcome in
 * colour. The log can then be written to a file line by line, and because all of this runs on the
 * UI thread the code calls Update to repaint as it goes.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace DalveLor
{
    /// <summary>
    /// Form whose two person lists share one screen position; only the one matching personType is
    /// visible, and the handlers wired in InitializeComponent switch, fill and read it.
    /// </summary>
    public class FrmDownloadAttendanceData : Form
    {
        /// <summary>
        /// Component container released by Dispose only when it is non-null; InitializeComponent
        /// here never assigns it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Owning main form passed to the second constructor; the parameterless constructor leaves
        /// it null.
        /// </summary>
        FrmMain frmMaster = null;
        private const int PacketSize = 100;
        /// <summary>
        /// When true, the Shown handler closes the form right after it appears; both constructors
        /// start it false.
        /// </summary>
        bool isExit;
        /// <summary>
        /// Which list is active: Learner uses lstlearners, Employee uses lstEmployees. The radio
        /// handlers set it, and selection, validation and download all branch on it.
        /// </summary>
        PersonType personType;

        /// <summary>
        /// Log of the current download run, one line per item; btnSaveLog_Click writes these item
        /// texts to a file.
        /// </summary>
        private ListView LogList;
        private ColumnHeader columnHeader8;
        private ProgressBar prgDownload;
        private ColumnHeader Fingerprints;
        private Label lblMessage;
        private Button btnSaveLog;
        private Button btnClose;
        private Button btnDownLoad;
        private Label label8;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader3;
        /// <summary>
        /// Employee rows hold Sr No., name and employee id in subitems 0 to 2;
        /// DownloadAttendanceData reads the name and id back from positions 1 and 2.
        /// </summary>
        private ListView lstEmployees;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private Panel pnlRange;
        private CheckBox chkSelectAll;
        private Label label2;
        private LinkLabel lnkSelect;
        private TextBox txtFrom;
        private Label label4;
        private TextBox txtTo;
        private Label label1;
        private RadioButton rbLearner;
        private Panel pnlPersonRole;
        /// <summary>
        /// Learner rows hold Sr No., code, name, an empty status cell, the learner id and the
        /// remote learner id in subitems 0 to 5; only the first four have columns, so the two ids
        /// are kept but not shown.
        /// </summary>
        private ListView lstlearners;
        private RadioButton rbEmployee;


        /// <summary>
        /// Starts in learner mode, matching the initial layout in which the Learners radio button
        /// is checked.
        /// </summary>
        public FrmDownloadAttendanceData()
        {
            InitializeComponent();
            isExit = false;
            personType = PersonType.Learner;
        }

        /// <summary>
        /// Keeps the main form reference and turns off the WinForms cross-thread access check, a
        /// static setting that applies to every control, before building the controls.
        /// </summary>
        public FrmDownloadAttendanceData(FrmMain frmMaster)
        {
            this.frmMaster = frmMaster;
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            isExit = false;
        }

        /// <summary>
        /// Fills the learner list on load; a lookup failure rethrown by ShowLearners ends in a
        /// message box instead of escaping the Load event.
        /// </summary>
        private void FrmDownloadAttendanceData_Load(object sender, EventArgs e)
        {
            try
            {
                ShowLearners();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mirrors the Win32 SYSTEMTIME layout: eight 16-bit fields in this exact order, so the
        /// struct can be passed by reference to SetSystemTime as it is; reordering the fields would
        /// scramble the date.
        /// </summary>
        public struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        };

        /// <summary>
        /// Binds to kernel32's SetSystemTime, which sets the clock from a UTC value; SetLastError
        /// lets a caller read the Win32 error code after a false return.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool Win32SetSystemTime(ref SystemTime sysTime);

        /// <summary>
        /// Converts a server time to UTC through the current time zone and sets the machine clock
        /// to it. DayOfWeek and Millisecond stay zero in the struct.
        /// </summary>
        private void SetSystemDateTime(DateTime dtServerDate)
        {

            TimeZone timezone = TimeZone.CurrentTimeZone;
            DateTime now = DateTime.Now;
            int year = now.Year;
            DateTime current = timezone.ToUniversalTime(now);
            // Get the offset from UTC for the local time.
            TimeSpan zoneOffset = timezone.GetUtcOffset(now);

            // Get the daylight changes for the current year.
            DaylightTime daylightChanges = timezone.GetDaylightChanges(year);
            // Rebuilding from year through second drops any sub-second part and yields a value of
            // unspecified kind, which the time zone's ToUniversalTime treats as local time.
            DateTime serverDate = new DateTime(dtServerDate.Year, dtServerDate.Month, dtServerDate.Day, dtServerDate.Hour,
                dtServerDate.Minute, dtServerDate.Second);
            // For example, in a zone at UTC+05:30 with no daylight shift, a server time of 10:00
            // becomes 04:30 UTC.
            DateTime universal = timezone.ToUniversalTime(serverDate);
            SystemTime sysTime = new SystemTime();
            sysTime.Year = (ushort)universal.Year;
            sysTime.Month = (ushort)universal.Month;
            sysTime.Day = (ushort)universal.Day;
            sysTime.Hour = (ushort)universal.Hour;
            sysTime.Minute = (ushort)universal.Minute;
            sysTime.Second = (ushort)universal.Second;
            Win32SetSystemTime(ref sysTime);
        }

        /// <summary>
        /// Closes the form as soon as it is first displayed if isExit was set before showing.
        /// </summary>
        private void FrmDownloadAttendanceData_Shown(object sender, EventArgs e)
        {
            if (isExit)
                Close();
        }

        /// <summary>
        /// Switches the view to learner mode: empties both lists, shows only lstlearners, then
        /// numbers the batch's learners from 1 in the Sr No. column. A lookup failure is rethrown
        /// unchanged to the caller's message box and leaves both lists empty.
        /// </summary>
        private void ShowLearners()
        {
            GetMaster objGetMaster = new GetMaster();
            DataTable dtLearners = new DataTable();

            lstlearners.Items.Clear();
            lstEmployees.Items.Clear();
            lstlearners.Visible = true;
            lstEmployees.Visible = false;
            try
            {
                // Program.batchId selects which batch's learners are listed; the column names read
                // below must exist in the returned table, or the row indexer throws.
                dtLearners = objGetMaster.GetLearnersForFingerprintEnrollment(Program.batchId);

            }
            catch
            {
                throw;
            }

            int intSrNo = 1;
            foreach (DataRow row in dtLearners.Rows)
            {
                // The fourth value is blank so the Fingerprints column starts empty; the last two
                // values are the ids that the download step reads back by position.
                ListViewItem item = new ListViewItem(new[] { intSrNo.ToString(), row["vsLearnerCode"].ToString(),
                    row["vsCertName"].ToString(), "",row["pklLearnerId"].ToString(),row["solarLearnerId"].ToString() });
                lstlearners.Items.Add(item);
                intSrNo++;
            }
        }

        /// <summary>
        /// Radio buttons in one panel uncheck each other, so a single switch raises CheckedChanged
        /// on both buttons; both handlers decide by rbLearner.Checked, so either run reaches the
        /// same mode. ClearSearchbox runs first, while personType still names the old list.
        /// </summary>
        private void rbLearner_CheckedChanged(object sender, EventArgs e)
        {
            ClearSearchbox();
            if (rbLearner.Checked)
            {
                personType = PersonType.Learner;
                try
                {
                    ShowLearners();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                personType = PersonType.Employee;
                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message, Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// Employee counterpart of ShowLearners: the same clear, visibility swap and number-from-1
        /// steps, with three values per row and a rethrow on failure.
        /// </summary>
        private void ShowEmployees()
        {
            DataTable dtEmployees = new DataTable();

            lstlearners.Items.Clear();
            lstEmployees.Items.Clear();
            lstlearners.Visible = false;
            lstEmployees.Visible = true;
            try
            {
                dtEmployees = EmployeeFingerprint.GetEmployeesForFingerprintEnrollment();

            }
            catch
            {
                throw;
            }

            int intSrNo = 1;
            foreach (DataRow row in dtEmployees.Rows)
            {
                ListViewItem item = new ListViewItem(new[] { intSrNo.ToString(), row["vsName"].ToString(),
                    row["pklemployeeid"].ToString() });
                lstEmployees.Items.Add(item);
                intSrNo++;
            }
        }


        /// <summary>
        /// Unticking chkSelectAll first raises its handler if it was ticked, clearing the current
        /// list; the two loops then clear both lists, so a new range replaces earlier ticks rather
        /// than adding to them. If validation fails, every row stays unticked.
        /// </summary>
        private void lnkSelect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Add Selected rows in list

            chkSelectAll.Checked = false;
            int fromValue, toValue;

            foreach (ListViewItem item in lstlearners.Items)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lstEmployees.Items)
            {
                item.Checked = false;
            }

            if (!ValidateInput(out fromValue, out toValue))
                return;

            if (personType == PersonType.Learner)
            {
                // Sr No. starts at 1 while indexes start at 0, so From 3 and To 5 tick indexes 2,
                // 3 and 4, which are the rows numbered 3 to 5 with both ends included.
                // ValidateInput has already bounded both values by the list's count.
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
        /// Checks, in order, that the active list has rows, that From is filled, numeric and
        /// between 1 and the row count, the same for To, and finally that From is not above To. The
        /// first failure shows a message, focuses the offending box where there is one and returns
        /// false; both outputs start at 0 so every path sets them.
        /// </summary>
        private bool ValidateInput(out int fromValue, out int toValue)
        {
            fromValue = 0;
            toValue = 0;

            if (personType == PersonType.Learner && lstlearners.Items.Count <= 0)
            {
                MessageBox.Show("No learner is in the list for selection.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (personType == PersonType.Employee && lstEmployees.Items.Count <= 0)
            {
                MessageBox.Show("No employee is in the list for selection.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtFrom.Text.Trim().Length <= 0)
            {
                MessageBox.Show("Enter a number in From field.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }
            try
            {
                // Convert.ToInt32 throws on text such as "abc" or on a number beyond the Int32
                // range, and the catch below reports both as an invalid number.
                fromValue = Convert.ToInt32(txtFrom.Text.Trim());
                if (personType == PersonType.Learner && (fromValue < 1 || fromValue > lstlearners.Items.Count))
                {
                    MessageBox.Show("From value must be between 1 and " + lstlearners.Items.Count + ".", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFrom.Focus();
                    return false;
                }
                else if (personType == PersonType.Employee && (fromValue < 1 || fromValue > lstEmployees.Items.Count))
                {
                    MessageBox.Show("From value must be between 1 and " + lstEmployees.Items.Count + ".", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFrom.Focus();
                    return false;
                }

            }
            catch
            {
                MessageBox.Show("Enter a valid number in From field.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }

            if (txtTo.Text.Trim().Length <= 0)
            {
                MessageBox.Show("Enter a number in To field.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTo.Focus();
                return false;
            }
            try
            {
                toValue = Convert.ToInt32(txtTo.Text.Trim());
                if (personType == PersonType.Learner && (toValue < 1 || toValue > lstlearners.Items.Count))
                {
                    MessageBox.Show("To value must be between 1 and " + lstlearners.Items.Count + ".", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTo.Focus();
                    return false;
                }
                else if (personType == PersonType.Employee && (toValue < 1 || toValue > lstEmployees.Items.Count))
                {
                    MessageBox.Show("To value must be between 1 and " + lstEmployees.Items.Count + ".", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTo.Focus();
                    return false;
                }

            }
            catch
            {
                MessageBox.Show("Enter a valid number in To field.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTo.Focus();
                return false;
            }

            //Check value of To must be greater than or equal to From
            if (fromValue > toValue)
            {
                MessageBox.Show("From value must be less than or equal to To value.", Program.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtFrom.Focus();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Copies the box's state onto every row of the active list only; rows of the hidden list
        /// keep their ticks.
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

        private void HideProgressControls()
        {
            //Hide Progress bar and message label

            lblMessage.Visible = false;
            lblMessage.Text = "";
            prgDownload.Value = 0;
            prgDownload.Visible = false;
        }

        /// <summary>
        /// Appends one coloured line to the log and repaints at once. The download runs on the UI
        /// thread without returning to the message loop, so without these Update calls neither the
        /// log nor the form would redraw until the whole run ended.
        /// </summary>
        private void AddMessage(string strMes, Color color)
        {
            var item = new ListViewItem(strMes);
            item.ForeColor = color;
            LogList.Items.Add(item);
            LogList.Update();
            Update();
        }

        /// <summary>
        /// Finds the first ticked row of the active list whose compared cell equals the given id,
        /// writes status into its fourth cell, colours all of its cells, then logs the row's second
        /// cell and the message. Later matching rows are left alone, and nothing happens when no
        /// ticked row matches.
        /// </summary>
        void ShowDownloadStatus(string solarLearnerId, string status, string strMes, Color color)
        {
            if (personType == PersonType.Learner)
            {
                for (int i = 0; i < lstlearners.CheckedItems.Count; i++)
                {
                    if (lstlearners.CheckedItems[i].SubItems[6].Text.Equals(solarLearnerId))
                    {
                        lstlearners.CheckedItems[i].SubItems[3].Text = status;
                        foreach (ListViewItem.ListViewSubItem item in lstlearners.CheckedItems[i].SubItems)
                        {
                            item.ForeColor = color;
                        }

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
                        {
                            item.ForeColor = color;
                        }

                        AddMessage(lstEmployees.CheckedItems[i].SubItems[1].Text, color);
                        AddMessage(strMes, color);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a .log path, confirming before an existing file is replaced, then writes every
        /// log line in display order, each followed by a newline. Cancelling or an empty name
        /// writes nothing, and any I/O failure is reported in a message box.
        /// </summary>
        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog ofdLogFile = new SaveFileDialog();
                ofdLogFile.OverwritePrompt = true;
                ofdLogFile.Filter = "Log File|*.log";
                ofdLogFile.Title = "Save Attendance Download Log";
                DialogResult dlgResult = ofdLogFile.ShowDialog();
                if (dlgResult == DialogResult.OK && ofdLogFile.FileName != "")
                {
                    // The overwrite was confirmed: the log replaces the file's old contents.
                    File.WriteAllText(ofdLogFile.FileName, "");
                    foreach (ListViewItem item in LogList.Items)
                    {
                        File.AppendAllText(ofdLogFile.FileName, item.Text + Environment.NewLine);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving log file. \n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Requires at least one ticked row in the active list, then resets the log with a start
        /// stamp, shows the status label and an empty bar and runs the download.
        /// </summary>
        private void btnDownLoad_Click(object sender, EventArgs e)
        {

            if (personType == PersonType.Learner)
            {

                if (lstlearners.CheckedItems.Count <= 0)
                {
                    MessageBox.Show("Select learners from the list whose attendance data you want to download.", Program.Title, 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                LogList.Items.Clear();
                AddMessage("Attendance data downloading started at ", Color.Black);
                // The format gives the day without a leading zero, the abbreviated month name, a
                // four-digit year and a 12-hour time with an AM/PM marker, all in the current
                // culture.
                AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                AddMessage("", Color.Black);
                lblMessage.Visible = true;
                lblMessage.Text = "Connecting to the server...";
                lblMessage.Update();
                //Set progress bar
                prgDownload.Value = 0;
                prgDownload.Visible = true;
                prgDownload.Update();

                int downloadedCount = DownloadAttendanceData();

                // In learner mode the finish stamp, the Save Log button and the hiding of the bar
                // come only when at least one learner was saved; with a count of 0 the label and
                // bar stay on screen and the log ends with the per-learner messages.
                if (downloadedCount > 0)
                {

                    AddMessage("", Color.Black);
                    AddMessage("Attendance data downloading finished at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                    btnSaveLog.Visible = true;

                    //Hide Progress bar and message labels
                    HideProgressControls();
                }
            }
            else
            {
                if (lstEmployees.CheckedItems.Count <= 0)
                {
                    MessageBox.Show("Select Employee from the list whose attendance data you want to download.", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // In employee mode the finally block writes the finish stamp, shows Save Log and
                // hides the bar whatever DownloadAttendanceData returns, and even if it throws.
                try
                {
                    LogList.Items.Clear();
                    AddMessage("Attendance data downloading started at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                    AddMessage("", Color.Black);
                    lblMessage.Visible = true;
                    lblMessage.Text = "Connecting to the server...";
                    lblMessage.Update();
                    //Set progress bar
                    prgDownload.Value = 0;
                    prgDownload.Visible = true;

                    DownloadAttendanceData();
                }
                finally
                {
                    AddMessage("", Color.Black);
                    AddMessage("Attendance data downloading finished at ", Color.Black);
                    AddMessage(DateTime.Now.ToString("d-MMM-yyyy h:mm:ss tt"), Color.Black);
                    btnSaveLog.Visible = true;

                    //Hide Progress bar and message labels
                    HideProgressControls();
                }
            }
        }

        /// <summary>
        /// Downloads and saves attendance for each ticked row of the active list, in list order,
        /// and returns how many people had a 200 response with at least one row and a save that did
        /// not throw. A failure, missing data or an exception for one person is logged and the loop
        /// moves on, so one bad record does not stop the run.
        /// </summary>
        private int DownloadAttendanceData()
        {
            int learnerCount = 0;
            //Download attendance data and save data in master tables and marks and certificates in respective tables

            if (personType == PersonType.Learner)
            {
                foreach (ListViewItem item in lstlearners.CheckedItems)
                {
                    try
                    {
                        string learnerName = item.SubItems[2].Text;
                        // Positions 2 and 5 are the name and remote learner id that ShowLearners
                        // stored; changing the value order there means changing these indexes too.
                        string solarLearnerId = item.SubItems[5].Text;

                        AddMessage("Downloading Attendance data for " + learnerName, Color.Black);
                        RestClient rClient = new RestClient();

                        // With batchId 7 and id 120, the request goes to restAPIUrl followed by
                        // learners/7/120/attendance.
                        if (rbLearner.Checked)
                            rClient.EndPoint = Program.restAPIUrl + "learners/"
                                + Program.batchId + "/" + solarLearnerId + "/attendance";

                        if (rbEmployee.Checked)
                        {
                            rClient.EndPoint = Program.restAPIUrl + "employees/" + solarLearnerId + "/attendance";
                        }

                        rClient.Method = HttpVerb.GET;
                        string strJSON = "";
                        // MakeRequest returns the body text; the outcome is judged afterwards by
                        // statusCode, not by the body.
                        strJSON = rClient.MakeRequest();

                        if (rClient.statusCode == 200)
                        {
                            // Newtonsoft builds the table from a JSON array of objects; a JSON
                            // null yields null and an empty array yields a table with no rows, and
                            // the check below treats both as no data.
                            DataTable dtAttenadance = JsonConvert.DeserializeObject<DataTable>(strJSON);

                            if (dtAttenadance == null || dtAttenadance.Rows.Count <= 0)
                            {
                                AddMessage("No Attendance data are available for downloading.", Color.Black);
                                // A continue inside try still runs the finally block, so the bar
                                // still steps for this person.
                                continue;
                            }

                            GetMaster objGetMaster = new GetMaster();

                            lblMessage.Text = "Saving attendance data...";
                            lblMessage.Update();
                            //Set progress bar
                            prgDownload.Minimum = 0;
                            // Each person resets the bar to the size of their own data; with 40
                            // rows, the finally step then leaves it at 1 of 40.
                            prgDownload.Maximum = dtAttenadance.Rows.Count;
                            prgDownload.Value = 0;
                            prgDownload.Update();

                            // The returned count is ignored in this branch: any save that does not
                            // throw counts the learner and logs success in green.
                            objGetMaster.SaveDownloadedAttendanceData(dtAttenadance, PersonType.Learner);

                            learnerCount++;
                            AddMessage("Attendance data downloaded for Learner:-" + learnerName, Color.Green);
                        }
                        else if (rClient.statusCode == 404)
                        {
                            // A 404 is logged in red as no data for that person and is not
                            // counted; any other status gets the generic error line below.
                            if (rbLearner.Checked)
                            {
                                AddMessage("Attendance data are not available for download for learner:-" + learnerName, Color.Red);
                            }

                            else if (rbEmployee.Checked)
                            {
                                AddMessage("Attendance data are not available for download for employee:-" + learnerName, Color.Red);
                            }
                        }
                        else
                        {
                            AddMessage("An error occurred while downloading attendance data for learner:-" + learnerName, Color.Red);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the request, the JSON parse or the save land here; both
                        // lines are logged and the loop moves on to the next person.
                        AddMessage("An error occurred while downloading attendance data.", Color.Red);
                        AddMessage(ex.Message, Color.Red);
                        continue;
                    }
                    finally
                    {
                        // The bar's maximum is the last saved person's row count, so the step
                        // stops there.
                        prgDownload.Value = Math.Min(prgDownload.Value + 1, prgDownload.Maximum);
                    }
                }
            }
            else if (personType == PersonType.Employee)
            {
                foreach (ListViewItem item in lstEmployees.CheckedItems)
                {
                    try
                    {
                        string employeeName = item.SubItems[1].Text;
                        // Positions 1 and 2 are the name and employee id that ShowEmployees
                        // stored.
                        string employeeId = item.SubItems[2].Text;

                        AddMessage("Downloading Attendance data for " + employeeName, Color.Black);
                        RestClient rClient = new RestClient();

                        // Employee attendance is fetched per batch: batchId 7 and employee 55 give
                        // restAPIUrl followed by batch/employees/7/55/attendance.
                        rClient.EndPoint = Program.restAPIUrl + "batch/employees/" + Program.batchId
                            + "/" + employeeId + "/attendance";

                        rClient.Method = HttpVerb.GET;
                        string strJSON = "";
                        strJSON = rClient.MakeRequest();

                        if (rClient.statusCode == 200)
                        {
                            DataTable dtAttenadance = JsonConvert.DeserializeObject<DataTable>(strJSON);

                            if (dtAttenadance == null || dtAttenadance.Rows.Count <= 0)
                            {
                                AddMessage("No Attendance data are available for downloading.", Color.Black);
                                continue;
                            }

                            GetMaster objGetMaster = new GetMaster();

                            lblMessage.Text = "Saving attendance data...";
                            lblMessage.Update();
                            //Set progress bar
                            prgDownload.Minimum = 0;
                            prgDownload.Maximum = dtAttenadance.Rows.Count;
                            prgDownload.Value = 0;
                            prgDownload.Update();

                            // The person is counted whenever the save returns without throwing,
                            // but the green line appears only when it returns more than zero.
                            int count = objGetMaster.SaveDownloadedAttendanceData(dtAttenadance, PersonType.Employee);
                            learnerCount++;
                            if (count > 0)
                            {
                                AddMessage("Attendance data downloaded for employee:-" + employeeName, Color.Green);
                            }
                        }
                        else if (rClient.statusCode == 404)
                        {
                            AddMessage("Attendance data are not available for employee:-" + employeeName, Color.Red);
                        }
                        else
                        {
                            AddMessage("An error occurred while downloading attendance data for employee:-" + employeeName, Color.Red);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddMessage("An error occurred while downloading attendance data.", Color.Red);
                        AddMessage(ex.Message, Color.Red);
                        continue;
                    }
                    finally
                    {
                        // The bar's maximum is the last saved person's row count, so the step
                        // stops there.
                        prgDownload.Value = Math.Min(prgDownload.Value + 1, prgDownload.Maximum);
                    }
                }
            }
            return learnerCount;
        }

        /// <summary>
        /// Empties the range boxes and unticks Select All; unticking raises
        /// chkSelectAll_CheckedChanged if it was ticked, which clears the ticks of the list
        /// personType names at that moment.
        /// </summary>
        private void ClearSearchbox()
        {
            txtFrom.Text = "";
            txtTo.Text = "";
            chkSelectAll.Checked = false;
        }

        /// <summary>
        /// Same body as rbLearner_CheckedChanged, so the mode follows rbLearner.Checked whichever
        /// button raised the event.
        /// </summary>
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            ClearSearchbox();
            if (rbLearner.Checked)
            {
                personType = PersonType.Learner;
                try
                {
                    ShowLearners();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                personType = PersonType.Employee;
                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message, Program.Title,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Releases the component container when disposing, then lets the base Form dispose itself
        /// and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the handlers. The two person lists share one
        /// position and size, so only visibility tells them apart. rbLearner is checked before its
        /// CheckedChanged handler is attached, so building the form loads no list; the Load event
        /// does that.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogList = new ListView();
            this.columnHeader8 = new ColumnHeader();
            this.prgDownload = new ProgressBar();
            this.Fingerprints = new ColumnHeader();
            this.lblMessage = new Label();
            this.btnSaveLog = new Button();
            this.btnClose = new Button();
            this.btnDownLoad = new Button();
            this.label8 = new Label();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.lstEmployees = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.pnlRange = new Panel();
            this.chkSelectAll = new CheckBox();
            this.label2 = new Label();
            this.lnkSelect = new LinkLabel();
            this.txtFrom = new TextBox();
            this.label4 = new Label();
            this.txtTo = new TextBox();
            this.label1 = new Label();
            this.rbLearner = new RadioButton();
            this.pnlPersonRole = new Panel();
            this.rbEmployee = new RadioButton();
            this.lstlearners = new ListView();
            this.pnlRange.SuspendLayout();
            this.pnlPersonRole.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogList
            // 
            this.LogList.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader8});
            this.LogList.GridLines = true;
            this.LogList.Location = new Point(389, 147);
            this.LogList.Name = "LogList";
            this.LogList.ShowItemToolTips = true;
            this.LogList.Size = new Size(285, 431);
            this.LogList.TabIndex = 446;
            this.LogList.UseCompatibleStateImageBehavior = false;
            this.LogList.View = View.Details;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Download Log";
            this.columnHeader8.Width = 300;
            // 
            // prgDownload
            // 
            this.prgDownload.Location = new Point(389, 116);
            this.prgDownload.Name = "prgDownload";
            this.prgDownload.Size = new Size(285, 21);
            this.prgDownload.TabIndex = 444;
            this.prgDownload.Visible = false;
            // 
            // Fingerprints
            // 
            this.Fingerprints.Text = "Fingerprints";
            this.Fingerprints.Width = 80;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = Color.Blue;
            this.lblMessage.Location = new Point(386, 100);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(60, 13);
            this.lblMessage.TabIndex = 443;
            this.lblMessage.Text = "lblMessage";
            this.lblMessage.Visible = false;
            // 
            // btnSaveLog
            // 
            this.btnSaveLog.BackColor = SystemColors.ActiveBorder;
            this.btnSaveLog.Cursor = Cursors.Hand;
            this.btnSaveLog.FlatAppearance.BorderSize = 0;
            this.btnSaveLog.FlatStyle = FlatStyle.Flat;
            this.btnSaveLog.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveLog.Location = new Point(487, 56);
            this.btnSaveLog.Name = "btnSaveLog";
            this.btnSaveLog.Size = new Size(86, 26);
            this.btnSaveLog.TabIndex = 442;
            this.btnSaveLog.Text = "Save Log";
            this.btnSaveLog.UseVisualStyleBackColor = false;
            this.btnSaveLog.Click += new EventHandler(this.btnSaveLog_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = SystemColors.ActiveBorder;
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new Point(588, 56);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(86, 26);
            this.btnClose.TabIndex = 441;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.BackColor = SystemColors.ActiveBorder;
            this.btnDownLoad.Cursor = Cursors.Hand;
            this.btnDownLoad.FlatAppearance.BorderSize = 0;
            this.btnDownLoad.FlatStyle = FlatStyle.Flat;
            this.btnDownLoad.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDownLoad.Location = new Point(389, 56);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new Size(84, 26);
            this.btnDownLoad.TabIndex = 440;
            this.btnDownLoad.Text = "Download";
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new EventHandler(this.btnDownLoad_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = SystemColors.ControlDark;
            this.label8.Location = new Point(10, 12);
            this.label8.Name = "label8";
            this.label8.Size = new Size(244, 26);
            this.label8.TabIndex = 436;
            this.label8.Text = "Download Attendance";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Learner Name";
            this.columnHeader5.Width = 200;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "EmployeeId";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Employee Name";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Sr No.";
            this.columnHeader3.Width = 45;
            // 
            // lstEmployees
            // 
            this.lstEmployees.CheckBoxes = true;
            this.lstEmployees.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader7});
            this.lstEmployees.FullRowSelect = true;
            this.lstEmployees.GridLines = true;
            this.lstEmployees.Location = new Point(15, 147);
            this.lstEmployees.MultiSelect = false;
            this.lstEmployees.Name = "lstEmployees";
            this.lstEmployees.Size = new Size(367, 431);
            this.lstEmployees.TabIndex = 445;
            this.lstEmployees.UseCompatibleStateImageBehavior = false;
            this.lstEmployees.View = View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Learner Code";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sr No.";
            this.columnHeader1.Width = 45;
            // 
            // pnlRange
            // 
            this.pnlRange.BorderStyle = BorderStyle.FixedSingle;
            this.pnlRange.Controls.Add(this.chkSelectAll);
            this.pnlRange.Controls.Add(this.label2);
            this.pnlRange.Controls.Add(this.lnkSelect);
            this.pnlRange.Controls.Add(this.txtFrom);
            this.pnlRange.Controls.Add(this.label4);
            this.pnlRange.Controls.Add(this.txtTo);
            this.pnlRange.Location = new Point(15, 100);
            this.pnlRange.Name = "pnlRange";
            this.pnlRange.Size = new Size(367, 38);
            this.pnlRange.TabIndex = 438;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkSelectAll.Location = new Point(217, 11);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new Size(136, 17);
            this.chkSelectAll.TabIndex = 221;
            this.chkSelectAll.Text = "Select/Deselect All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Blue;
            this.label2.Location = new Point(-1, 10);
            this.label2.Name = "label2";
            this.label2.Size = new Size(88, 15);
            this.label2.TabIndex = 218;
            this.label2.Text = "Select From:";
            // 
            // lnkSelect
            // 
            this.lnkSelect.AutoSize = true;
            this.lnkSelect.BackColor = Color.Transparent;
            this.lnkSelect.LinkColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lnkSelect.Location = new Point(169, 11);
            this.lnkSelect.Name = "lnkSelect";
            this.lnkSelect.Size = new Size(37, 13);
            this.lnkSelect.TabIndex = 220;
            this.lnkSelect.TabStop = true;
            this.lnkSelect.Text = "Select";
            this.lnkSelect.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSelect_LinkClicked);
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new Point(88, 8);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new Size(20, 20);
            this.txtFrom.TabIndex = 216;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.Blue;
            this.label4.Location = new Point(107, 11);
            this.label4.Name = "label4";
            this.label4.Size = new Size(27, 15);
            this.label4.TabIndex = 219;
            this.label4.Text = "To:";
            // 
            // txtTo
            // 
            this.txtTo.Location = new Point(134, 8);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new Size(20, 20);
            this.txtTo.TabIndex = 217;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.Blue;
            this.label1.Location = new Point(0, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(174, 15);
            this.label1.TabIndex = 222;
            this.label1.Text = "Download Attendance of : ";
            // 
            // rbLearner
            // 
            this.rbLearner.AutoSize = true;
            this.rbLearner.Checked = true;
            this.rbLearner.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rbLearner.Location = new Point(175, 9);
            this.rbLearner.Name = "rbLearner";
            this.rbLearner.Size = new Size(82, 19);
            this.rbLearner.TabIndex = 0;
            this.rbLearner.TabStop = true;
            this.rbLearner.Text = "Learners";
            this.rbLearner.UseVisualStyleBackColor = true;
            this.rbLearner.CheckedChanged += new EventHandler(this.rbLearner_CheckedChanged);
            // 
            // pnlPersonRole
            // 
            this.pnlPersonRole.BorderStyle = BorderStyle.FixedSingle;
            this.pnlPersonRole.Controls.Add(this.label1);
            this.pnlPersonRole.Controls.Add(this.rbEmployee);
            this.pnlPersonRole.Controls.Add(this.rbLearner);
            this.pnlPersonRole.Location = new Point(15, 56);
            this.pnlPersonRole.Name = "pnlPersonRole";
            this.pnlPersonRole.Size = new Size(367, 38);
            this.pnlPersonRole.TabIndex = 437;
            // 
            // rbEmployee
            // 
            this.rbEmployee.AutoSize = true;
            this.rbEmployee.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rbEmployee.Location = new Point(262, 9);
            this.rbEmployee.Name = "rbEmployee";
            this.rbEmployee.Size = new Size(95, 19);
            this.rbEmployee.TabIndex = 1;
            this.rbEmployee.Text = "Employees";
            this.rbEmployee.UseVisualStyleBackColor = true;
            this.rbEmployee.CheckedChanged += new EventHandler(this.rbEmployee_CheckedChanged);
            // 
            // lstlearners
            // 
            this.lstlearners.CheckBoxes = true;
            this.lstlearners.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5,
            this.Fingerprints});
            this.lstlearners.FullRowSelect = true;
            this.lstlearners.GridLines = true;
            this.lstlearners.Location = new Point(15, 147);
            this.lstlearners.MultiSelect = false;
            this.lstlearners.Name = "lstlearners";
            this.lstlearners.Size = new Size(367, 431);
            this.lstlearners.TabIndex = 439;
            this.lstlearners.UseCompatibleStateImageBehavior = false;
            this.lstlearners.View = View.Details;
            // 
            // FrmDownloadAttendanceData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(681, 613);
            this.Controls.Add(this.LogList);
            this.Controls.Add(this.prgDownload);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSaveLog);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pnlRange);
            this.Controls.Add(this.pnlPersonRole);
            this.Controls.Add(this.lstlearners);
            this.Controls.Add(this.lstEmployees);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmDownloadAttendanceData";
            this.Text = "FrmDownloadAttendanceData";
            this.Load += new EventHandler(this.FrmDownloadAttendanceData_Load);
            this.Shown += new EventHandler(this.FrmDownloadAttendanceData_Shown);
            this.pnlRange.ResumeLayout(false);
            this.pnlRange.PerformLayout();
            this.pnlPersonRole.ResumeLayout(false);
            this.pnlPersonRole.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
