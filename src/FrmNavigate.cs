/*
 * Runs the home screen of tiles and the course and batch picker strip. At load, FillCourses reads
 * courses from GetMaster and binds them and the first course's batches into the two combo boxes.
 * It then writes that course and batch into Program's static course and batch fields and into the
 * two display labels. The strip holds two panels at the same spot: the picture box brings the
 * combo panel forward, and OK commits the combos to Program and brings the label panel back. Every
 * other tile opens a modal dialog and hands it frmMain; the fingerprint tiles first ask which
 * device to use.
 */
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace DalveLor
{
    public partial class FrmNavigate : Form
    {
        /// <summary>
        /// Passed to every dialog this form opens. The parameterless constructor leaves it null, so
        /// those dialogs then receive null.
        /// </summary>
        FrmMain frmMain;
        /// <summary>
        /// Static, so it is shared by all instances of this form. FillCourses sets it true whenever
        /// the course table has rows, and the picker icon does nothing while it is false.
        /// </summary>
        public static bool isCourseAvailable = true;
        /// <summary>
        /// Source of the course and batch tables; each form instance has its own.
        /// </summary>
        GetMaster gm = new GetMaster();

        public FrmNavigate()
        {
            InitializeComponent();
        }

        public FrmNavigate(FrmMain frmMainForm)
        {
            InitializeComponent();
            frmMain = frmMainForm;
        }        

        /// <summary>
        /// The panel, its picture box and its label each have a handler with the same body, because
        /// a click on a child control does not raise the panel's Click event. The same holds for
        /// every tile below.
        /// </summary>
        private void pnlUpdates_Click(object sender, EventArgs e)
        {
            FrmUpdate frm = new FrmUpdate(frmMain);
            frm.ShowDialog();
        }

        private void picbxUpdate_Click(object sender, EventArgs e)
        {
            FrmUpdate frm = new FrmUpdate(frmMain);
            frm.ShowDialog();
        }

        private void lblUpdate_Click(object sender, EventArgs e)
        {
            FrmUpdate frm = new FrmUpdate(frmMain);
            frm.ShowDialog();
        }

        /// <summary>
        /// Binds the courses, then the batches for the first course, then commits that pair. When
        /// there are no course rows it only shows a message, and the combos, labels and Program
        /// fields keep what they had.
        /// </summary>
        private void FillCourses()
        {
            DataTable dtCourse = new DataTable();

            dtCourse = gm.GetCourseMaster();
            if (dtCourse.Rows.Count > 0)
            {
                isCourseAvailable = true;
                // Detached while binding because setting DataSource raises SelectedIndexChanged
                // before ValueMember is set. SelectedValue would then be the row object, and
                // Int32.Parse of its text would throw inside the handler.
                this.cmbCourse.SelectedIndexChanged -= new System.EventHandler(this.cmbCourse_SelectedIndexChanged);

                cmbCourse.DataSource = dtCourse;
                cmbCourse.BeginUpdate();
                cmbCourse.ValueMember = "pklCourseId";
                cmbCourse.DisplayMember = "vsCourseName";
                cmbCourse.EndUpdate();
                this.cmbCourse.SelectedIndexChanged += new System.EventHandler(this.cmbCourse_SelectedIndexChanged);
                dtCourse = null;//clean up   

                // The reattached handler does not run for the first selection, so the first
                // course's batches are loaded here. A course id of 0 skips this and leaves the
                // batch combo as it was.
                if (Int32.Parse(cmbCourse.SelectedValue.ToString()) != 0)
                {
                    // DataSource is cleared first because Items.Clear throws while a data source
                    // is bound.
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                    cmbBatch.BeginUpdate();
                    cmbBatch.DataSource = gm.GetBatchMaster(Convert.ToInt32(cmbCourse.SelectedValue.ToString()));
                    cmbBatch.DisplayMember = "vsBatchName";
                    cmbBatch.ValueMember = "pklBatchId";
                    if (cmbBatch.Items.Count > 0)
                        cmbBatch.SelectedIndex = 0;
                    cmbBatch.EndUpdate();
                }


                // If the batch combo is empty, SelectedValue is null and Convert.ToInt32 gives 0,
                // so batchId becomes 0 and batchName becomes the empty text.
                Program.courseId = Convert.ToInt32(cmbCourse.SelectedValue);
                lblSelectedCourse.Text = Program.courseName = cmbCourse.Text;
                Program.batchId = Convert.ToInt32(cmbBatch.SelectedValue);
                lblSelectedBatch.Text = Program.batchName = this.cmbBatch.Text;

            }
            else
            {
                MessageBox.Show("No course found! please SYNC Course/Batch details.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void cmbCourse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A course id of 0 leaves the batch combo holding the previous course's batches.
            if (Int32.Parse(cmbCourse.SelectedValue.ToString()) != 0)
            {
                DataTable batches = gm.GetBatchMaster(Convert.ToInt32(cmbCourse.SelectedValue.ToString()));
                // An empty batch table shows a message and empties the combo, so a later OK
                // commits batch id 0.
                if (batches.Rows.Count > 0)
                {
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                    cmbBatch.BeginUpdate();
                    cmbBatch.DataSource = batches;
                    cmbBatch.DisplayMember = "vsBatchName";
                    cmbBatch.ValueMember = "pklBatchId";
                    cmbBatch.SelectedIndex = 0;
                    cmbBatch.EndUpdate();
                }
                else
                {
                    MessageBox.Show("No batch available in BizClient for selected course.\nPlease SYNC Batch Details and try again.",Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cmbBatch.DataSource = null;
                    cmbBatch.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Courses and batches are reread from GetMaster each time the picker opens, so data synced
        /// since load appears. Reopening also resets the combos to the first course; the committed
        /// course and batch stay until OK is pressed.
        /// </summary>
        private void picbxChangeCourseBatch_Click(object sender, EventArgs e)
        {
            if(isCourseAvailable == true)
            {
                // FillCourses overwrites the four Program fields and both labels with the first
                // course and its batch. They are saved here and written back after it, so only OK
                // changes the committed choice.
                int courseId = Program.courseId, batchId = Program.batchId;
                string courseName = Program.courseName, batchName = Program.batchName;
                string courseLabel = lblSelectedCourse.Text, batchLabel = lblSelectedBatch.Text;
                FillCourses();
                Program.courseId = courseId;
                Program.batchId = batchId;
                Program.courseName = courseName;
                Program.batchName = batchName;
                lblSelectedCourse.Text = courseLabel;
                lblSelectedBatch.Text = batchLabel;
                // Re-enabled because OK disables both combos.
                this.cmbCourse.Enabled = true;
                this.cmbBatch.Enabled = true;
                // Both panels have the same location and size, so z-order alone decides which one
                // is visible.
                pnlChangeCourseBatch.BringToFront();
                pnlSelectedCourseBatch.SendToBack();
            }
        }

        private void FrmNavigate_Load(object sender, EventArgs e)
        {
            FillCourses();
        }

        /// <summary>
        /// Commits whatever the combos show. For example, course 5 with an empty batch combo stores
        /// courseId 5, batchId 0 and an empty batch name.
        /// </summary>
        private void btnChangeCourseBatch_Click(object sender, EventArgs e)
        {
            Program.courseId = Convert.ToInt32(cmbCourse.SelectedValue);
            lblSelectedCourse.Text = Program.courseName = cmbCourse.Text;
            Program.batchId = Convert.ToInt32(cmbBatch.SelectedValue);
            lblSelectedBatch.Text = Program.batchName = this.cmbBatch.Text;
            // Disabled combos cannot take focus or change while they sit behind the label panel.
            this.cmbCourse.Enabled = false;
            this.cmbBatch.Enabled = false;
            pnlChangeCourseBatch.SendToBack();
            pnlSelectedCourseBatch.BringToFront();
        }

        /// <summary>
        /// Courses synced in this dialog reach the combos only when the picker is reopened, since
        /// that is what calls FillCourses again.
        /// </summary>
        private void picbxSYNC_Click(object sender, EventArgs e)
        {
            FrmSYNC frm = new FrmSYNC(frmMain);
            frm.ShowDialog();
        }

        private void lblSYNC_Click(object sender, EventArgs e)
        {
            FrmSYNC frm = new FrmSYNC(frmMain);
            frm.ShowDialog();
        }

        private void pnlSYNC_Click(object sender, EventArgs e)
        {
            FrmSYNC frm = new FrmSYNC(frmMain);
            frm.ShowDialog();
        }

        private void picbxDownload_Click(object sender, EventArgs e)
        {
            FrmDownloadMaster frm = new FrmDownloadMaster(frmMain);
            frm.ShowDialog();
        }

        private void lblDownload_Click(object sender, EventArgs e)
        {
            FrmDownloadMaster frm = new FrmDownloadMaster(frmMain);
            frm.ShowDialog();
        }

        private void pnlDownload_Click(object sender, EventArgs e)
        {
            FrmDownloadMaster frm = new FrmDownloadMaster(frmMain);
            frm.ShowDialog();
        }
        

        /// <summary>
        /// Nothing opens unless the device dialog returns OK. The choice is then read from
        /// Program.FingerPrintDevice: the exact, case-sensitive text "MFS100" opens the MFS100
        /// enrolment form, and any other value opens the generic one.
        /// </summary>
        private void pnlEnrollFingerPrint_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmEnrollFingerprintMfs100 frmEnroll = new FrmEnrollFingerprintMfs100(frmMain);
                    frmEnroll.ShowDialog();
                }
                else
                {
                    FrmEnrollFingerprint frmEnroll = new FrmEnrollFingerprint(frmMain);
                    frmEnroll.ShowDialog();
                }
            }
        }

        private void picbxAdmissions_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmEnrollFingerprintMfs100 frmEnroll = new FrmEnrollFingerprintMfs100(frmMain);
                    frmEnroll.ShowDialog();
                }
                else
                {
                    FrmEnrollFingerprint frmEnroll = new FrmEnrollFingerprint(frmMain);
                    frmEnroll.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same device check as enrolment, but it opens the attendance console forms instead.
        /// </summary>
        private void pnlMarkAttendance_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmConsoleMfs100 frmConsole = new FrmConsoleMfs100(frmMain);
                    frmConsole.ShowDialog();
                }
                else
                {
                    FrmConsole frmConsole = new FrmConsole(frmMain);
                    frmConsole.ShowDialog();
                }
            }
        }

        private void picbxMarkAttendance_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmConsoleMfs100 frmConsole = new FrmConsoleMfs100(frmMain);
                    frmConsole.ShowDialog();
                }
                else
                {
                    FrmConsole frmConsole = new FrmConsole(frmMain);
                    frmConsole.ShowDialog();
                }
            }
        }

        private void lblAdmissions_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmEnrollFingerprintMfs100 frmEnroll = new FrmEnrollFingerprintMfs100(frmMain);
                    frmEnroll.ShowDialog();
                }
                else
                {
                    FrmEnrollFingerprint frmEnroll = new FrmEnrollFingerprint(frmMain);
                    frmEnroll.ShowDialog();
                }
            }
        }

        private void lblMarkAttendance_Click(object sender, EventArgs e)
        {
            FrmFingerprintDeviceOption frm = new FrmFingerprintDeviceOption();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (Program.FingerPrintDevice.Equals("MFS100"))
                {
                    FrmConsoleMfs100 frmConsole = new FrmConsoleMfs100(frmMain);
                    frmConsole.ShowDialog();
                }
                else
                {
                    FrmConsole frmConsole = new FrmConsole(frmMain);
                    frmConsole.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the upload dialog; all three upload handlers share this body.
        /// </summary>
        private void picbxUploadLearner_Click(object sender, EventArgs e)
        {
            FrmUploadFpData frmUpload = new FrmUploadFpData(frmMain);
            frmUpload.ShowDialog();
        }

        private void pnlUploaLearner_Click(object sender, EventArgs e)
        {
            FrmUploadFpData frmUpload = new FrmUploadFpData(frmMain);
            frmUpload.ShowDialog();
        }

        private void lblUploadearner_Click(object sender, EventArgs e)
        {
            FrmUploadFpData frmUpload = new FrmUploadFpData(frmMain);
            frmUpload.ShowDialog();
        }

        /// <summary>
        /// ShowDialog blocks this form until the report dialog closes; the same holds for every
        /// tile handler here.
        /// </summary>
        private void pnlReports_Click(object sender, EventArgs e)
        {
            FrmAPAttendanceReport frmReport = new FrmAPAttendanceReport(frmMain);
            frmReport.ShowDialog();
        }

        private void picbxReports_Click(object sender, EventArgs e)
        {
            FrmAPAttendanceReport frmReport = new FrmAPAttendanceReport(frmMain);
            frmReport.ShowDialog();
        }

        private void lblReports_Click(object sender, EventArgs e)
        {
            FrmAPAttendanceReport frmReport = new FrmAPAttendanceReport(frmMain);
            frmReport.ShowDialog();
        }
    }
}
