/*
 * Runs both attendance consoles against one seeded database and a running server, and checks what
 * a placed finger records. The constructor stores two enrolled people before it starts the server.
 * Each test opens a console modally and acts inside it through a shown-form callback. Attendance
 * rows are read back through GetMaster and compared as whole sequences. Dispose stops the server
 * after every test.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DalveLor.Stubs;
using Xunit;

namespace DalveLor.Tests
{
    /// <summary>Marking attendance: a placed finger identifies the person and records CheckIn, then CheckOut.</summary>
    public class ConsoleTests : IDisposable
    {
        readonly GetMaster gm = new GetMaster();
        readonly Server server;

        public ConsoleTests()
        {
            TestDb.Center();
            // Learner 101 is enrolled with finger image 21 and employee 501 with image 22. The
            // server starts only after both are stored.
            Enrolled(101, PersonType.Learner, 21);
            Enrolled(501, PersonType.Employee, 22);
            server = TestDb.StartServer(TestDb.ServerData);
        }

        public void Dispose() { server.Stop(); }

        /// <summary>A finger enrolled and uploaded, so the consoles load its template.</summary>
        void Enrolled(int id, PersonType role, int finger)
        {
            Finger.Place(finger);
            string template = Convert.ToBase64String(DalveLor.Scanners.FingerGlass.Template(DalveLor.Scanners.FingerGlass.Frame()));
            gm.AddFingerprint(id, role, new FingerprintData { FingerId = 1, FpData = template });
            // The uploaded id is 70 + finger, and Statuses reads it back. Finger 21 shows as 91
            // and finger 22 as 92.
            gm.UpdateFingerprintUploadStatus(id, 1, true, 70 + finger, DateTime.Now, role);
        }

        string[] Statuses(int id)
        {
            // Each of the person's attendance rows in the current month becomes status/role/finger
            // id, for example CheckIn/Learner/91. A test can then compare the whole sequence at
            // once.
            return gm.GetCourseBatchWiseAttedanceDetails(id, DateTime.Today.Month, DateTime.Today.Year).Rows.Cast<DataRow>()
                .Select(r => r["vsStatus"] + "/" + r["vsPersonRole"] + "/" + r["lSolarLearnerFingerId"]).ToArray();
        }

        static void Scan(int finger, Func<bool> done)
        {
            Finger.Place(finger);
            // The test fails if the condition does not hold within the wait of 20 passed to
            // UI.WaitFor.
            Assert.True(UI.WaitFor(done, 20));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MarksCheckInThenCheckOutAndReportsAnUnknownFinger(bool mfs100)
        {
            Finger.Lift();
            Form console = mfs100 ? (Form)new FrmConsoleMfs100(null) : new FrmConsole(null);
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // The checks run in this callback while the dialog is open. It is registered
                // before ShowDialog, which blocks until the form closes.
                UI.WhenShown(f => f == console, form =>
                {
                    if (mfs100) UI.Get<CheckBox>(form, "chkAutoVerify").Checked = true;

                    Scan(21, () => Statuses(101).Length == 1);
                    Assert.Equal(new[] { "CheckIn/Learner/91" }, Statuses(101));
                    Assert.Equal("Learner 101", UI.Get<Control>(form, "lblName").Text);

                    // A second scan of the same finger adds CheckOut rather than another CheckIn.
                    Scan(21, () => Statuses(101).Length == 2);
                    Assert.Equal(new[] { "CheckIn/Learner/91", "CheckOut/Learner/91" }, Statuses(101));

                    Scan(22, () => Statuses(501).Length == 1);
                    Assert.Equal(new[] { "CheckIn/Employee/92" }, Statuses(501));

                    Control log = UI.Get<Control>(form, "txtLog");
                    // Image 40 belongs to nobody enrolled, so the only sign is a no-match line in
                    // the log. Learner 102, never enrolled here, gets no row.
                    Scan(40, () => log.Text.Contains("does not match"));
                    Assert.Empty(Statuses(102));
                });
                UI.Run(() => console.ShowDialog());

                // After the console has closed, a placed finger must not add a third row within a
                // wait of 3.
                Finger.Place(21);
                Assert.False(UI.WaitFor(() => Statuses(101).Length > 2, 3));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithoutTheServersTimeClosesAndStartsNothing(bool mfs100)
        {
            // Stopping the server first makes the console's request for the server time fail as it
            // opens.
            server.Stop();
            Form console = mfs100 ? (Form)new FrmConsoleMfs100(null) : new FrmConsole(null);
            using (MessageBoxes boxes = new MessageBoxes())
            {
                UI.Run(() => console.ShowDialog());
                Assert.StartsWith("Problem in fetching server datetime", boxes.Texts.Last());
            }
            // The timer stays off after the error, so no scanning starts.
            Assert.False(UI.Get<Timer>(console, "timer1").Enabled);
        }
    }
}
