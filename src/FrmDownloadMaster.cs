/*
 * Offers three buttons, each opening a separate download dialog modally and handing it the main
 * window. The menu keeps no state besides that reference and stays open after each child closes.
 */
using System;
using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>The Download tile's dialog: opens the learner and employee, fingerprint or attendance download.</summary>
    public class FrmDownloadMaster : Form
    {
        /// <summary>
        /// This is held only to pass to each child dialog, and this form never calls it.
        /// </summary>
        FrmMain frmMain;

        public FrmDownloadMaster(FrmMain frmMain)
        {
            this.frmMain = frmMain;
            Text = Program.Title + " - Download";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 170);

            Button btnLearners = new Button { Name = "btnLearners", Text = "Learners and Employees", Left = 40, Top = 20, Width = 220, Height = 30 };
            Button btnFingerprints = new Button { Name = "btnFingerprints", Text = "Fingerprints", Left = 40, Top = 65, Width = 220, Height = 30 };
            Button btnAttendance = new Button { Name = "btnAttendance", Text = "Attendance", Left = 40, Top = 110, Width = 220, Height = 30 };
            btnLearners.Click += btnLearners_Click;
            btnFingerprints.Click += btnFingerprints_Click;
            btnAttendance.Click += btnAttendance_Click;
            Controls.AddRange(new Control[] { btnLearners, btnFingerprints, btnAttendance });
        }

        private void btnLearners_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the child closes, and its result is ignored, so whatever the
            // child reports, the menu stays open for another choice.
            new frmDownloadData(frmMain).ShowDialog();
        }

        private void btnFingerprints_Click(object sender, EventArgs e)
        {
            new FrmDownloadFpData(frmMain).ShowDialog();
        }

        private void btnAttendance_Click(object sender, EventArgs e)
        {
            new FrmDownloadAttendanceData(frmMain).ShowDialog();
        }
    }
}
