/*
 * Builds a month-by-month attendance grid for one course batch and shows it in an embedded RDLC
 * report. On load the form reads the stored attendance dates to fill the month list, then binds
 * courses and their batches. The Show Report click parses the chosen month label back to a month
 * number and loads the batch's learners. For each learner it writes a name cell, 31 day cells and
 * a present/absent summary into dtTmp. dtTmp and a one-row header table are then handed to the
 * report viewer as its two data sources.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace DalveLor
{
    public partial class FrmAPAttendanceReport : Form
    {
        /// <summary>
        /// The parameterless constructor leaves frmMain null; only the overload below keeps a
        /// reference to the main form.
        /// </summary>
        public FrmAPAttendanceReport()
        {
            InitializeComponent();
        }
        public FrmAPAttendanceReport(FrmMain frmMainForm)
        {
            InitializeComponent();
            frmMain = frmMainForm;
        }

        #region fill courses combo
        /// <summary>
        /// Loads course master rows into cmbCourse and, if the first course's id is not 0, preloads
        /// its batches into cmbBatch. A failing query and an empty result both end with the same
        /// prompt to sync courses, leaving both lists unbound.
        /// </summary>
        private void FillCourses()
        {
            dt = new DataTable();
            try
            {
                dt = gm.GetCourseMaster();
            }
            catch
            {
                MessageBox.Show("No course found! please click SYNC Course Details.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (dt.Rows.Count > 0)
            {
                // The handler is detached while binding because setting DataSource before
                // ValueMember raises SelectedIndexChanged while SelectedValue is still a
                // DataRowView, and int.Parse of its text would throw. It is reattached once
                // ValueMember is set.
                cmbCourse.SelectedIndexChanged -= this.cmbCourse_SelectedIndexChanged;
                cmbCourse.DataSource = dt;
                cmbCourse.BeginUpdate();
                cmbCourse.ValueMember = "pklCourseId";
                cmbCourse.DisplayMember = "vsCourseName";
                cmbCourse.EndUpdate();
                cmbCourse.SelectedIndexChanged += this.cmbCourse_SelectedIndexChanged;
                // Clearing the field does not unbind the list, because cmbCourse.DataSource still
                // holds the table.
                dt = null;

                // The first course is selected automatically after binding. Its batches are loaded
                // here because the handler was detached and did not fire. An id of 0 leaves
                // cmbBatch as it was.
                if (int.Parse(cmbCourse.SelectedValue.ToString()) != 0)
                {
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                    cmbBatch.BeginUpdate();
                    cmbBatch.DataSource = gm.GetBatchMaster(Convert.ToInt32(cmbCourse.SelectedValue.ToString()));
                    cmbBatch.DisplayMember = "vsBatchName";
                    cmbBatch.ValueMember = "pklBatchId";
                    try
                    {
                        // Setting index 0 throws when the batch table is empty. The error is
                        // ignored, so cmbBatch stays without a selection, which IsValidForm
                        // reports later.
                        cmbBatch.SelectedIndex = 0;
                    }
                    catch { }
                    cmbBatch.EndUpdate();
                }
            }
            else
            {
                MessageBox.Show("No course found! please click SYNC Course Details.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region load all batches based on course
        /// <summary>
        /// Reloads cmbBatch whenever the user picks another course. Course id 0 is skipped and
        /// leaves the previous batches in place. An empty batch result clears the list and asks the
        /// user to sync batch details.
        /// </summary>
        private void cmbCourse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(cmbCourse.SelectedValue.ToString()) != 0)
            {
                DataTable batches = gm.GetBatchMaster(Convert.ToInt32(cmbCourse.SelectedValue.ToString()));

                if (batches.Rows.Count == 0)
                {
                    MessageBox.Show("No batch available in BizClient for selected course.\nplease click SYNC Batch Details.", Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                }
                else
                {
                    // DataSource is cleared before Items.Clear because a bound ComboBox does not
                    // allow its Items collection to be modified.
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                    cmbBatch.BeginUpdate();
                    cmbBatch.DataSource = batches;
                    cmbBatch.DisplayMember = "vsBatchName";
                    cmbBatch.ValueMember = "pklBatchId";
                    try
                    {
                        cmbBatch.SelectedIndex = 0;
                    }
                    catch { }
                    cmbBatch.EndUpdate();
                }
            }
        }
        #endregion

        #region loading the form
        /// <summary>
        /// Fills cmbYear and cmbMonth from the stored attendance dates and only then loads courses,
        /// so the course and batch lists stay empty when no attendance exists.
        /// </summary>
        private void FrmAPAttendanceReport_Load(object sender, EventArgs e)
        {
            this.Text = Program.Title;

            DataTable dt1 = null;
            try
            {
                // If the date query throws, the method returns at once and the form stays open
                // with all combos empty.
                dt1 = gm.GetPresentAttendanceDates();
            }
            catch
            {
                MessageBox.Show("Something went wrong\nPlease try again.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dt1.Rows.Count == 0)
            {
                MessageBox.Show("No Attendance data is present in local database.\nPlease download it from SOLAR and try again", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // cmbYear receives one entry per row. cmbMonth gets a month label followed by a space
            // and the four-digit year, but only the first time that label appears. Entries keep
            // the order of the query rows.
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                DateTime vdt = Convert.ToDateTime(dt1.Rows[i]["dtAttendanceDate"]);
                int month = vdt.Month;
                cmbYear.Items.Add(vdt.Year);
                // Labels use three letters except June and July. btnShowReport_Click parses these
                // exact strings back, so both switches must change together.
                switch (month)
                {
                    case 1:
                        if (!cmbMonth.Items.Contains("Jan " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Jan " + vdt.Year);
                        }
                        break;
                    case 2:
                        if (!cmbMonth.Items.Contains("Feb " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Feb " + vdt.Year);
                        }
                        break;
                    case 3:
                        if (!cmbMonth.Items.Contains("Mar " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Mar " + vdt.Year);
                        }
                        break;
                    case 4:
                        if (!cmbMonth.Items.Contains("Apr " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Apr " + vdt.Year);
                        }
                        break;
                    case 5:
                        if (!cmbMonth.Items.Contains("May " + vdt.Year))
                        {
                            cmbMonth.Items.Add("May " + vdt.Year);
                        }
                        break;
                    case 6:
                        if (!cmbMonth.Items.Contains("June " + vdt.Year))
                        {
                            cmbMonth.Items.Add("June " + vdt.Year);
                        }
                        break;
                    case 7:
                        if (!cmbMonth.Items.Contains("July " + vdt.Year))
                        {
                            cmbMonth.Items.Add("July " + vdt.Year);
                        }
                        break;
                    case 8:
                        if (!cmbMonth.Items.Contains("Aug " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Aug " + vdt.Year);
                        }
                        break;
                    case 9:
                        if (!cmbMonth.Items.Contains("Sep " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Sep " + vdt.Year);
                        }
                        break;
                    case 10:
                        if (!cmbMonth.Items.Contains("Oct " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Oct " + vdt.Year);
                        }
                        break;
                    case 11:
                        if (!cmbMonth.Items.Contains("Nov " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Nov " + vdt.Year);
                        }
                        break;
                    case 12:
                        if (!cmbMonth.Items.Contains("Dec " + vdt.Year))
                        {
                            cmbMonth.Items.Add("Dec " + vdt.Year);
                        }
                        break;
                }
            }
            // Selecting index 0 of cmbMonth here is what lets btnShowReport_Click parse a label
            // later. IsValidForm only passes once FillCourses has bound courses, and FillCourses
            // is only reached on this path.
            if (dt1.Rows.Count > 0)
            {
                cmbYear.SelectedIndex = 0;
                cmbMonth.SelectedIndex = 0;
                FillCourses();
            }
        }
        #endregion

        #region Is input valid Function
        /// <summary>
        /// Returns false, with a message and focus on the offending list, when no course or no
        /// batch is selected. The course check runs first.
        /// </summary>
        private bool IsValidForm()
        {
            if (cmbCourse.SelectedIndex < 0)
            {
                MessageBox.Show("Please select Course.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                cmbCourse.Focus();
                return false;
            }

            if (cmbBatch.SelectedIndex < 0)
            {
                MessageBox.Show("Please select Batch.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                cmbBatch.Focus();
                return false;
            }
            return true;
        }
        #endregion

        #region Show report click
        /// <summary>
        /// Runs on the UI thread, so lblWait.Refresh forces the wait text to paint before the
        /// blocking queries start. If validation fails, the method returns before the report viewer
        /// is touched.
        /// </summary>
        private void btnShowReport_Click(object sender, EventArgs e)
        {
            rvAttendance.Visible = false;
            lblWait.Visible = true;
            lblWait.Text = "Fetching data, please wait...";
            lblWait.Refresh();

            if (IsValidForm())
            {
                // The label is split at its last space. For a June label, space is 4, mon is
                // "June" and Substring(4, 5) is the space plus four year digits, which
                // Convert.ToInt32 accepts despite the leading space. The fixed length 5 requires a
                // four-digit year.
                string month = cmbMonth.Text;
                int space = month.LastIndexOf(" ");
                string mon = month.Substring(0, space);
                int year = Convert.ToInt32(month.Substring(space, 5));
                int monthnum = 0;
                // Load only produces these twelve labels, so one case always matches a label
                // chosen from cmbMonth.
                switch (mon)
                {
                    case "Jan":
                        monthnum = 1;
                        break;
                    case "Feb":
                        monthnum = 2;
                        break;
                    case "Mar":
                        monthnum = 3;
                        break;
                    case "Apr":
                        monthnum = 4;
                        break;
                    case "May":
                        monthnum = 5;
                        break;
                    case "June":
                        monthnum = 6;
                        break;
                    case "July":
                        monthnum = 7;
                        break;
                    case "Aug":
                        monthnum = 8;
                        break;
                    case "Sep":
                        monthnum = 9;
                        break;
                    case "Oct":
                        monthnum = 10;
                        break;
                    case "Nov":
                        monthnum = 11;
                        break;
                    case "Dec":
                        monthnum = 12;
                        break;
                }
                // Learners are fetched by course and batch id. If there are none, the message
                // replaces the wait text and the report stays hidden.
                DataTable dtlerns = gm.GetCourseBatchWiseLearners(Convert.ToInt32(cmbCourse.SelectedValue), Convert.ToInt32(cmbBatch.SelectedValue));
                if (dtlerns.Rows.Count == 0)
                {
                    lblWait.Visible = true;
                    lblWait.Text = "No Learner Attendance data found to display report.";
                    lblWait.Refresh();
                    return;
                }
                // A batch with no details row has no start date; the report does not need it.
                DataTable dtbtchdtls = gm.GetBatchDetails(Convert.ToInt32(cmbBatch.SelectedValue).ToString());
                DateTime strtdt = dtbtchdtls.Rows.Count > 0 ? Convert.ToDateTime(dtbtchdtls.Rows[0]["dtStartDate"]) : DateTime.MinValue;
                // The number of real days in the chosen month, for example 28 for February outside
                // a leap year. Day cells beyond it are marked "*".
                int noofdaysmon = DateTime.DaysInMonth(year, monthnum);

                // Column 0 holds the learner name, columns "1" to "31" hold one day each, and
                // column "32" holds the summary. The integer index of a day column therefore
                // equals its day number, which the loops below rely on when writing dr[c] and
                // dr[i].
                dtTmp = new DataTable();
                dtTmp.Columns.Add("LearnerAndDates", Type.GetType("System.String"));
                dtTmp.Columns.Add("1", Type.GetType("System.String"));
                dtTmp.Columns.Add("2", Type.GetType("System.String"));
                dtTmp.Columns.Add("3", Type.GetType("System.String"));
                dtTmp.Columns.Add("4", Type.GetType("System.String"));
                dtTmp.Columns.Add("5", Type.GetType("System.String"));
                dtTmp.Columns.Add("6", Type.GetType("System.String"));
                dtTmp.Columns.Add("7", Type.GetType("System.String"));
                dtTmp.Columns.Add("8", Type.GetType("System.String"));
                dtTmp.Columns.Add("9", Type.GetType("System.String"));
                dtTmp.Columns.Add("10", Type.GetType("System.String"));
                dtTmp.Columns.Add("11", Type.GetType("System.String"));
                dtTmp.Columns.Add("12", Type.GetType("System.String"));
                dtTmp.Columns.Add("13", Type.GetType("System.String"));
                dtTmp.Columns.Add("14", Type.GetType("System.String"));
                dtTmp.Columns.Add("15", Type.GetType("System.String"));
                dtTmp.Columns.Add("16", Type.GetType("System.String"));
                dtTmp.Columns.Add("17", Type.GetType("System.String"));
                dtTmp.Columns.Add("18", Type.GetType("System.String"));
                dtTmp.Columns.Add("19", Type.GetType("System.String"));
                dtTmp.Columns.Add("20", Type.GetType("System.String"));
                dtTmp.Columns.Add("21", Type.GetType("System.String"));
                dtTmp.Columns.Add("22", Type.GetType("System.String"));
                dtTmp.Columns.Add("23", Type.GetType("System.String"));
                dtTmp.Columns.Add("24", Type.GetType("System.String"));
                dtTmp.Columns.Add("25", Type.GetType("System.String"));
                dtTmp.Columns.Add("26", Type.GetType("System.String"));
                dtTmp.Columns.Add("27", Type.GetType("System.String"));
                dtTmp.Columns.Add("28", Type.GetType("System.String"));
                dtTmp.Columns.Add("29", Type.GetType("System.String"));
                dtTmp.Columns.Add("30", Type.GetType("System.String"));
                dtTmp.Columns.Add("31", Type.GetType("System.String"));
                dtTmp.Columns.Add("32", Type.GetType("System.String"));

                // One grid row is built per learner, in the order returned by
                // GetCourseBatchWiseLearners.
                for (int a = 0; a < dtlerns.Rows.Count; a++)
                {
                    DataRow dr = dtTmp.NewRow();
                    // i runs from 0 to 31. A value of 0 writes the name, and each later value
                    // queries the learner's attendance for the month. p and ab restart at 0 for
                    // every i, and dr[32] is rewritten at the end of every pass, so the summary
                    // left in the row comes from the last pass, i = 31.
                    for (int i = 0; i <= 31; i++)
                    {
                        int p = 0; //present
                        int ab = 0; //absent
                        if (i == 0)
                        {
                            dr["LearnerAndDates"] = dtlerns.Rows[a]["vsCertName"].ToString();
                        }
                        else
                        {
                            // The attendance query is keyed by learner id, month number and year
                            // only.
                            DataTable dtatten = gm.GetCourseBatchWiseAttedanceDetails(Convert.ToInt32(dtlerns.Rows[a]["fklLearnerId"]), monthnum, year);
                            if (dtatten.Rows.Count > 0)
                            {
                                // 33 slots let a day number from 1 to 31 be used directly as the
                                // index, so slot 0 stays null.
                                string[] dayMarks = new string[33];
                                for (int b = 0; b < dtatten.Rows.Count; b++)
                                {
                                    // Several records on the same day just set the same slot
                                    // again.
                                    dayMarks[Convert.ToDateTime(dtatten.Rows[b]["dtAttendanceDate"]).Day] = "P";
                                }
                                // Rewrites every day cell of the row from dayMarks. It stops at 32 so
                                // the summary column is never touched.
                                for (int c = 1; c < dayMarks.Length; c++)
                                {
                                    if (c == 32)
                                    {
                                        break;
                                    }
                                    // For example, in a 30-day month with records on days 3 and 5,
                                    // those two days get "P", the other 28 days get ".", and day
                                    // 31 gets "*". The summary becomes "P=2, .=28".
                                    if (c > noofdaysmon)
                                    {
                                        dr[c] = "*";
                                    }
                                    else
                                    {
                                        if (dayMarks[c] == "P")
                                        {
                                            dr[c] = "P";
                                            p++;
                                        }
                                        else
                                        {
                                            dr[c] = ".";
                                            ab++;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no records for the month, only the current day cell is
                                // written: "-" up to the last real day and "*" after it. The
                                // summary ends as "P=0, .=0".
                                if (i > noofdaysmon)
                                {
                                    dr[i] = "*";
                                }
                                else
                                {
                                    dr[i] = "-";
                                }
                            }
                        }
                        dr[32] = "P=" + p + ", .=" + ab;
                    }
                    dtTmp.Rows.Add(dr);
                }
            }
            else
                return;

            // Carries the selected course, batch and month text as a single row, which becomes the
            // report's second data source.
            DataTable dtheder = new DataTable();
            dtheder.Columns.Add("CourseName");
            dtheder.Columns.Add("BatchName");
            dtheder.Columns.Add("MonthYearName");
            DataRow dr1 = dtheder.NewRow();
            dr1["CourseName"] = cmbCourse.Text;
            dr1["BatchName"] = cmbBatch.Text;
            dr1["MonthYearName"] = "Attendance report of " + cmbMonth.Text;
            dtheder.Rows.Add(dr1);
            dtheder.AcceptChanges();

            rvAttendance.ProcessingMode = ProcessingMode.Local;
            // Reset drops the previous report definition and data, so a repeated click starts from
            // an empty viewer before the new sources are added.
            rvAttendance.Reset();
            rvAttendance.LocalReport.DataSources.Clear();
            rvAttendance.Visible = true;
            try
            {
                rvAttendance.Visible = true;

                // The report is loaded from the assembly's embedded resources by its
                // namespace-qualified name. Renaming or moving the .rdlc file changes that name.
                rvAttendance.LocalReport.ReportEmbeddedResource = "DalveLor.RDLC.rptAPAttendance.rdlc";
                // Each ReportDataSource name must equal a dataset name defined in the .rdlc, or
                // the report cannot bind that table.
                ReportDataSource ReportDataSource1 = new ReportDataSource("dsAPAttendance_dtAPAttendance", dtTmp);
                ReportDataSource ReportDataSource2 = new ReportDataSource("dsAPAttendance_dtCourseBatch", dtheder);
                rvAttendance.LocalReport.DataSources.Add(ReportDataSource1);
                rvAttendance.LocalReport.DataSources.Add(ReportDataSource2);
                rvAttendance.LocalReport.EnableExternalImages = true;

                rvAttendance.SetDisplayMode(DisplayMode.PrintLayout);
                rvAttendance.ZoomMode = ZoomMode.Percent;
                rvAttendance.ZoomPercent = 100;
            }
            catch
            {
            }
            // This is reached both after success and after an error swallowed by the empty catch
            // above, so the wait label is hidden either way.
            lblWait.Visible = false;
            lblWait.Refresh();
        }
        #endregion

        #region Close click
        /// <summary>
        /// Only closes this form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
