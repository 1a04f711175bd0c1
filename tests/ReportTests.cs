/*
 * Checks the monthly attendance report form. Each test starts from a fresh store with a registered
 * center, the courses, and learners 101 and 102 in batch 11. Attended stores check-ins, and the
 * form's load and show handlers run by name. The tests then read what the ReportViewer was given,
 * or which messages were shown.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace DalveLor.Tests
{
    public class ReportTests
    {
        public ReportTests()
        {
            TestDb.Fresh();
            TestDb.Register();
            TestDb.Courses();
            TestDb.AddLearners(11, 101, 102);
        }

        static void Attended(int learnerId, params string[] times)
        {
            // Each time becomes an uploaded CheckIn of finger 1 for the learner, with the upload
            // time equal to the scan time.
            new GetMaster().SaveDownloadedAttendanceData(TestDb.Attendance(times.Select(t =>
                new object[] { learnerId, 1, t, "CheckIn", 71, "FPScan", true, t, "Learner", 0, "" }).ToArray()), PersonType.Learner);
        }

        [Fact]
        public void ShowsEachLearnersMarksForTheChosenMonth()
        {
            Attended(101, "2026-11-03 09:00:00", "2026-11-04 09:10:00", "2026-11-04 12:00:00", "2026-11-10 09:05:00", "2026-12-01 09:00:00");
            Attended(102, "2026-11-04 09:20:00");
            FrmAPAttendanceReport form = new FrmAPAttendanceReport(null);
            UI.Click(form, "FrmAPAttendanceReport_Load");
            ComboBox months = UI.Get<ComboBox>(form, "cmbMonth");
            // Only months that have attendance are listed, and November comes before December.
            Assert.Equal(new object[] { "Nov 2026", "Dec 2026" }, months.Items.Cast<object>());
            months.SelectedIndex = 0;

            UI.Click(form, "btnShowReport_Click");

            ReportViewer viewer = UI.Get<ReportViewer>(form, "rvAttendance");
            Assert.Equal("DalveLor.RDLC.rptAPAttendance.rdlc", viewer.LocalReport.ReportEmbeddedResource);
            DataTable header = (DataTable)viewer.LocalReport.DataSources.Single(s => s.Name == "dsAPAttendance_dtCourseBatch").Value;
            Assert.Equal(new object[] { "Basic", "Morning", "Attendance report of Nov 2026" }, header.Rows[0].ItemArray);
            DataTable marks = (DataTable)viewer.LocalReport.DataSources.Single(s => s.Name == "dsAPAttendance_dtAPAttendance").Value;
            DataRow asha = marks.Rows.Cast<DataRow>().Single(r => (string)r["LearnerAndDates"] == "Learner 101");
            // Columns 1 to 31 are days and column 32 is the total. Two scans on the 4th still give
            // one P, a day without scans is ".", and the 31st, absent from November, is "*". That
            // makes 3 present and 27 absent over 30 days.
            Assert.Equal(new[] { "P", "P", "P", ".", "*", "P=3, .=27" }, new[] { "3", "4", "10", "11", "31", "32" }.Select(c => asha[c]));
            // One scan on the 4th gives learner 102 one P and 29 absent days.
            Assert.Equal("P=1, .=29", marks.Rows.Cast<DataRow>().Single(r => (string)r["LearnerAndDates"] == "Learner 102")["32"]);
            // Reversed, the viewer's child controls are named after the two data sources, header
            // first.
            Assert.Equal(new[] { "dsAPAttendance_dtCourseBatch", "dsAPAttendance_dtAPAttendance" }, viewer.Controls.Cast<Control>().Select(c => c.Name).Reverse());
        }

        [Fact]
        public void SaysWhatIsMissingWithoutAttendance()
        {
            FrmAPAttendanceReport form = new FrmAPAttendanceReport(null);
            using (MessageBoxes boxes = new MessageBoxes())
            {
                UI.Click(form, "FrmAPAttendanceReport_Load");
                // With no data the form says so, and since no course was picked it asks for one:
                // exactly two boxes.
                UI.Click(form, "btnShowReport_Click");
                Assert.True(UI.WaitFor(() => boxes.Texts.Count == 2));
                Assert.StartsWith("No Attendance data is present", boxes.Texts[0]);
                Assert.Equal("Please select Course.", boxes.Texts[1]);
            }
        }
    }
}
