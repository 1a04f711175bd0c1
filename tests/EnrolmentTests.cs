/*
 * Drives both fingerprint enrolment forms by calling their handlers by name. Open lifts any finger
 * and shows a form. Select picks a person by an id column and runs the selection handler. Capture
 * chooses a finger radio, places an image and runs the capture handler. Results are checked
 * through the fingers GetMaster has stored and the message texts MessageBoxes collects. The cases
 * cover enrolment, duplicates, re-enrolment, a missing driver, a missing scanner, a failed refresh
 * and a faint print.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalveLor.Tests
{
    public class EnrolmentTests
    {
        readonly GetMaster gm = new GetMaster();

        public EnrolmentTests()
        {
            // Each test starts from the data that TestDb.Center prepares.
            TestDb.Center();
        }

        static void Select(Form form, string list, string id, int idColumn)
        {
            ListView view = UI.Get<ListView>(form, list);
            // Only the row whose id sub-item matches is selected. Every other row is unselected,
            // so an earlier choice never lingers.
            foreach (ListViewItem item in view.Items) item.Selected = item.SubItems[idColumn].Text == id;
            // The form's selection handler is then invoked by name, with the new selection in
            // place.
            UI.Click(form, list + "_SelectedIndexChanged");
        }

        static void Capture(Form form, string fingerRadio, int finger)
        {
            // The chosen radio sets the finger id the template is saved under. The right thumb
            // capture replaces finger 1's row, as the re-enrol test shows.
            UI.Get<RadioButton>(form, fingerRadio).Checked = true;
            Finger.Place(finger);
            UI.Call(form, "btnCapture_LinkClicked", null, null);
        }

        static Form Open(bool mfs100)
        {
            // The form starts with an empty glass.
            Finger.Lift();
            Form form = mfs100 ? (Form)new FrmEnrollFingerprintMfs100(null) : new FrmEnrollFingerprint(null);
            form.Show();
            // DoEvents processes pending window messages, so the work done on showing the form has
            // run before the test touches its controls.
            Application.DoEvents();
            return form;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EnrolsFingersOfALearnerAndAnEmployee(bool mfs100)
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Form form = Open(mfs100);
                Select(form, "lstlearners", "101", 4);
                Capture(form, "rbRightThumb", 1);
                Capture(form, "rbRightIndex", 2);

                // Images 1 and 2, taken under right thumb and right index, are stored as finger
                // ids 1 and 2, in that order.
                Assert.Equal(new[] { 1, 2 }, gm.GetFingersEnrolled(101, PersonType.Learner).Rows.Cast<DataRow>().Select(r => (int)r["pklFingerId"]));
                Assert.Contains(boxes.Texts, t => t.StartsWith("Fingerprint is saved successfully"));
                // Sub-item 4 holds the learner id and sub-item 3 the enrolled count, now "2".
                Assert.Equal("2", UI.Get<ListView>(form, "lstlearners").Items.Cast<ListViewItem>().Single(i => i.SubItems[4].Text == "101").SubItems[3].Text);

                UI.Get<RadioButton>(form, "rbEmployee").Checked = true;
                // The MFS100 form keeps the employee id in column 2 and the other form keeps it in
                // column 4.
                Select(form, "lstEmployee", "501", mfs100 ? 2 : 4);
                Capture(form, "rbLeftThumb", 3);
                Assert.Single(gm.GetFingersEnrolled(501, PersonType.Employee).Rows);
                form.Close();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RefusesAFingerEnrolledForAnotherPerson(bool mfs100)
        {
            // Learner 102 already holds image 7's template. The same print offered for learner 101
            // is refused, nothing is stored, and the box names learner 102.
            gm.AddFingerprint(102, PersonType.Learner, new FingerprintData { FingerId = 6, FpData = Template(7) });
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Form form = Open(mfs100);
                Select(form, "lstlearners", "101", 4);
                Capture(form, "rbRightThumb", 7);

                Assert.Empty(gm.GetFingersEnrolled(101, PersonType.Learner).Rows);
                Assert.Contains(boxes.Texts, t => t.StartsWith("You cannot enroll this fingerprint because it matches with the following learner's fingerprint") && t.Contains("Learner 102"));
                form.Close();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AsksBeforeReEnrollingAndKeepsAFingerUsedForAttendance(bool mfs100)
        {
            gm.AddFingerprint(101, PersonType.Learner, new FingerprintData { FingerId = 1, FpData = Template(1) });
            gm.AddFingerprint(101, PersonType.Learner, new FingerprintData { FingerId = 2, FpData = Template(2) });
            // Finger 2 has an attendance row for today, which is what later stops it being
            // re-enrolled.
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 101, 2, DateTime.Today.ToString("yyyy-MM-dd") + " 09:00:00", "CheckIn", 1, "FPScan", false, "", "Learner", 0, "" }), PersonType.Learner);
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Form form = Open(mfs100);
                Select(form, "lstlearners", "101", 4);
                // Answering No keeps finger 1's stored template. The repeat with Yes replaces it
                // with image 11's.
                boxes.Answer = DialogResult.No;
                Capture(form, "rbRightThumb", 11);
                Assert.Equal(Template(1), gm.GetFingersEnrolled(101, PersonType.Learner).Rows[0]["vsFPData"]);

                boxes.Answer = DialogResult.Yes;
                Capture(form, "rbRightThumb", 11);
                Assert.Equal(Template(11), gm.GetFingersEnrolled(101, PersonType.Learner).Rows[0]["vsFPData"]);

                // Only messages shown from here on count, so the earlier prompts cannot satisfy
                // the check below.
                int asked = boxes.Texts.Count;
                // Finger 2 has attendance, so capturing image 12 over it keeps image 2's template
                // and a message mentions attendance.
                Capture(form, "rbRightIndex", 12);
                Assert.Equal(Template(2), gm.GetFingersEnrolled(101, PersonType.Learner).Rows[1]["vsFPData"]);
                Assert.Contains(boxes.Texts.Skip(asked), t => t.Contains("attendance"));
                form.Close();
            }
        }

        [Fact]
        public void WithoutTheScannerDriverDownloadsItThenEnrols()
        {
            string driver = TestDb.Driver();
            // With the driver file deleted, both opens below go through the driver download.
            File.Delete(driver);
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // With no server the download fails: the form says so and closes.
                Form failed = Open(false);
                // Without the server, the first open reports that the download failed and then
                // disposes the form, which UI.WaitFor waits for.
                Assert.Contains(boxes.Texts, t => t.StartsWith("The driver file could not be downloaded"));
                Assert.True(UI.WaitFor(() => failed.IsDisposed));
            }
            // With the server running, the install prompt is the first box, the driver file is
            // written, and enrolment then works.
            DalveLor.Stubs.Server server = TestDb.StartServer(TestDb.ServerData);
            try
            {
                using (MessageBoxes boxes = new MessageBoxes())
                {
                    Form form = Open(false);
                    Assert.StartsWith("Please install fingerprint scanner drivers", boxes.Texts[0]);
                    Assert.True(File.Exists(driver));
                    Select(form, "lstlearners", "101", 4);
                    Capture(form, "rbRightThumb", 1);
                    Assert.Single(gm.GetFingersEnrolled(101, PersonType.Learner).Rows);
                    form.Close();
                }
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void WithNoScannerSaysSoAndTheMfs100FormCloses()
        {
            Finger.Lift();
            // The scanners read the image named by FINGERPRINT_IMAGE, so clearing it leaves no
            // device. The finally block restores the old value for later tests.
            string glass = Environment.GetEnvironmentVariable("FINGERPRINT_IMAGE");
            Environment.SetEnvironmentVariable("FINGERPRINT_IMAGE", null);
            try
            {
                Form form = Open(false);
                // The plain form only shows that no device was found and stays open. The MFS100
                // form shows exactly one error box and closes itself.
                Assert.Equal("No device found.", UI.Get<Label>(form, "lblDevice").Text);
                form.Close();
                using (MessageBoxes boxes = new MessageBoxes())
                {
                    form = Open(true);
                    Assert.StartsWith("An error occurred while initializing fingerprint scanner.", Assert.Single(boxes.Texts));
                    Assert.True(UI.WaitFor(() => form.IsDisposed));
                }
            }
            finally { Environment.SetEnvironmentVariable("FINGERPRINT_IMAGE", glass); }
        }

        [Fact]
        public void CaptureAfterAFailedDeviceRefreshReturns()
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Form form = Open(true);
                // The variable is cleared only around the refresh, so the refresh fails while the
                // glass is back in place before capture.
                string glass = Environment.GetEnvironmentVariable("FINGERPRINT_IMAGE");
                Environment.SetEnvironmentVariable("FINGERPRINT_IMAGE", null);
                UI.Click(form, "btnRefreshDevice_Click");
                Environment.SetEnvironmentVariable("FINGERPRINT_IMAGE", glass);
                Select(form, "lstlearners", "101", 4);
                // Releases a capture that would wait for ever, and tells.
                AutoResetEvent captured = UI.Get<AutoResetEvent>(form, "myevent");
                bool stuck = false;
                // If capture blocks on myevent, this timer fires after 10000 ms, sets stuck and
                // releases the event. The test then fails instead of hanging.
                System.Threading.Timer watchdog = new System.Threading.Timer(_ => { stuck = true; captured.Set(); }, null, 10000, Timeout.Infinite);
                Capture(form, "rbRightThumb", 1);
                watchdog.Dispose();
                Assert.False(stuck);
                // A capture after the failed refresh stores nothing.
                Assert.Empty(gm.GetFingersEnrolled(101, PersonType.Learner).Rows);
                form.Close();
            }
        }

        [Fact]
        public void RefusesAFaintPrintAndTakesTheNextPlacement()
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Form form = Open(false);
                Select(form, "lstlearners", "101", 4);
                UI.Get<RadioButton>(form, "rbRightThumb").Checked = true;
                // Contrast 60 instead of 256 gives a faint image of finger 5, which capture
                // refuses.
                Finger.Place(5, 60);
                // After 1.5 seconds another thread places finger 5 at full contrast while capture
                // waits on this thread. Join makes sure that placement happened before the check.
                Thread placing = new Thread(() => { Thread.Sleep(1500); Finger.Place(5); });
                placing.Start();
                UI.Call(form, "btnCapture_LinkClicked", null, null);
                placing.Join();
                // The stored template is the full-contrast image's, so the faint print was not
                // kept.
                Assert.Equal(Template(5), gm.GetFingersEnrolled(101, PersonType.Learner).Rows[0]["vsFPData"]);
                form.Close();
            }
        }

        /// <summary>The template the scanners make of a finger.</summary>
        static string Template(int finger)
        {
            // This leaves the finger on the glass and yields the same Base64 template a scan of it
            // produces.
            Finger.Place(finger);
            return Convert.ToBase64String(DalveLor.Scanners.FingerGlass.Template(DalveLor.Scanners.FingerGlass.Frame()));
        }
    }
}
