/*
 * Runs the jobs that call the server against a server that TestDb.StartServer serves from a data
 * file. Before each test the store is fresh and registered, and Program is set to center 7, course
 * 1 and batch 11. StartServer replaces any running server so a test can switch data files, and
 * Dispose stops whichever one is running. Each test drives a form's handlers by name and checks
 * the store through GetMaster or TestDb.Query. The update test also checks the downloaded package
 * on disk.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalveLor.Stubs;
using Xunit;

namespace DalveLor.Tests
{
    /// <summary>The jobs that talk to the server, against the server stand-in on the address in App.config.</summary>
    public class ServerJobTests : IDisposable
    {
        static readonly string DataFile = TestDb.ServerData;
        Server server;
        readonly GetMaster gm = new GetMaster();

        public ServerJobTests()
        {
            TestDb.Fresh();
            TestDb.Register();
            // The jobs send these static values, and tests change them, so they are reset for
            // every test.
            Program.centerId = 7;
            Program.courseId = 1;
            Program.batchId = 11;
            StartServer(DataFile);
        }

        void StartServer(string dataFile)
        {
            // Only one server runs at a time, so the previous one is stopped before the new one
            // starts.
            if (server != null) server.Stop();
            server = TestDb.StartServer(dataFile);
        }

        public void Dispose() { server.Stop(); }

        [Fact]
        public void SyncStoresCoursesBatchesWithShiftsAndPlaces()
        {
            FrmSYNC form = new FrmSYNC(null);
            // Reading Handle creates the form's window without showing it.
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            UI.Call(form, "Sync");
            Assert.Equal("Data synchronization successfully completed", UI.Get<Label>(form, "lblMsg").Text);

            // Courses keep the server's order.
            Assert.Equal(new[] { "Basic Computing", "Accounting" }, gm.GetCourseMaster().Rows.Cast<DataRow>().Select(r => r["vsCourseName"]));
            DataTable batches = gm.GetBatchMaster(1);
            Assert.Equal(2, batches.Rows.Count);
            // The second batch's shift start is kept as the text "16:00:00", and the first batch's
            // start date as a DateTime.
            Assert.Equal("16:00:00", batches.Rows[1]["shiftStartTime"]);
            Assert.Equal(new DateTime(2026, 12, 1), batches.Rows[0]["dtStartDate"]);
            Assert.Equal(2, TestDb.Query("SELECT * FROM efTalukaMaster").Rows.Count);

            // The server has no courses or batches for center 9: the run is partial, and says what is missing.
            Program.centerId = 9;
            // Any boxes the partial run raises are caught so they do not block.
            using (MessageBoxes boxes = new MessageBoxes()) UI.Call(form, "Sync");
            Assert.Equal("Data synchronization partially done", UI.Get<Label>(form, "lblMsg").Text);
            Assert.Equal("Not synchronized: Courses Batches", UI.Get<Label>(form, "lblMessage").Text);
        }

        [Fact]
        public void DownloadStoresTheBatchsLearnersAndTheCentersEmployees()
        {
            frmDownloadData form = new frmDownloadData(null);
            form.Show();
            // Both downloads are called directly on the shown form.
            form.DownloadLearnerData();
            form.DownloadEmployeeData();

            DataTable learners = gm.GetLearnersForFingerprintEnrollment(11);
            // Names are sorted before the comparison, so the stored order does not matter.
            Assert.Equal(new[] { "Asha Patil", "Ravi Shah" }, learners.Rows.Cast<DataRow>().Select(r => r["vsCertName"]).OrderBy(n => n));
            Assert.Equal(102, gm.getLearnerIdFromSolarLearnerId("102"));
            Assert.Equal(2, TestDb.Query("SELECT * FROM efemployeemaster").Rows.Count);
            UI.Get<Button>(form, "btnClose").PerformClick();
            // Closing through the button disposes the form.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FingerprintDownloadStoresTheSelectedPeoplesTemplates()
        {
            TestDb.AddLearners(11, 101, 102);
            TestDb.AddEmployees(500, 501);
            FrmDownloadFpData form = new FrmDownloadFpData(null);
            UI.Click(form, "FrmDownloadFpData_Load");
            ListView learners = UI.Get<ListView>(form, "lstlearners");
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // With no learner checked, a single box asks for a selection.
                UI.Click(form, "btnDownLoad_Click");
                Assert.True(UI.WaitFor(() => boxes.Texts.Count == 1));
                Assert.StartsWith("Select learners", boxes.Texts[0]);
            }
            // Sub-item 6 holds the learner id. Only 102 is checked, so 101 gets no fingers.
            learners.Items.Cast<ListViewItem>().Single(i => i.SubItems[6].Text == "102").Checked = true;
            UI.Click(form, "btnDownLoad_Click");

            DataTable fingers = gm.GetFingersEnrolled(102, PersonType.Learner);
            Assert.Equal(2, fingers.Rows.Count);
            // Downloaded templates are stored as already uploaded.
            Assert.Equal(true, fingers.Rows[0]["bUploaded"]);
            Assert.Empty(gm.GetFingersEnrolled(101, PersonType.Learner).Rows);

            UI.Get<RadioButton>(form, "rbEmployee").Checked = true;
            foreach (ListViewItem item in UI.Get<ListView>(form, "lstEmployees").Items) item.Checked = true;
            UI.Click(form, "btnDownLoad_Click");
            // The server has none for employee 500 (404): the run goes on with employee 501.
            Assert.Equal(2, gm.GetFingersEnrolled(501, PersonType.Employee).Rows.Count);
        }

        [Fact]
        public void AttendanceDownloadStoresTheSelectedPeoplesAttendance()
        {
            TestDb.AddLearners(11, 101, 102, 103);
            TestDb.AddEmployees(501, 502);
            FrmDownloadAttendanceData form = new FrmDownloadAttendanceData(null);
            UI.Click(form, "FrmDownloadAttendanceData_Load");
            // On this form the learner id is sub-item 5, and only 101 is checked.
            foreach (ListViewItem item in UI.Get<ListView>(form, "lstlearners").Items) item.Checked = item.SubItems[5].Text == "101";
            UI.Click(form, "btnDownLoad_Click");

            DataTable month = gm.GetCourseBatchWiseAttedanceDetails(101, 12, 2026);
            // Learner 101 gets its December 2026 CheckIn and CheckOut in that order, and unchecked
            // 102 gets nothing.
            Assert.Equal(new[] { "CheckIn", "CheckOut" }, month.Rows.Cast<DataRow>().Select(r => r["vsStatus"]));
            Assert.Empty(gm.GetCourseBatchWiseAttedanceDetails(102, 12, 2026).Rows);

            // People with fewer rows, or none, after one with more: each is downloaded.
            foreach (ListViewItem item in UI.Get<ListView>(form, "lstlearners").Items) item.Checked = true;
            UI.Click(form, "btnDownLoad_Click");
            Assert.Single(gm.GetCourseBatchWiseAttedanceDetails(102, 12, 2026).Rows);

            UI.Get<RadioButton>(form, "rbEmployee").Checked = true;
            foreach (ListViewItem item in UI.Get<ListView>(form, "lstEmployees").Items) item.Checked = true;
            UI.Click(form, "btnDownLoad_Click");
            // Checking every employee downloads employee 501's single row.
            Assert.Single(gm.GetCourseBatchWiseAttedanceDetails(501, 12, 2026).Rows);
        }

        [Fact]
        public void UploadMarksFingerprintsUploadedWithTheServersIds()
        {
            TestDb.Courses();
            TestDb.AddLearners(11, 101);
            TestDb.AddEmployees(501);
            foreach (int finger in new[] { 1, 2 })
            {
                // Learner 101 and employee 501 each get two fingers that are not yet uploaded. The
                // learner view counts 2 ready.
                gm.AddFingerprint(101, PersonType.Learner, new FingerprintData { FingerId = finger, FpData = "TEMPLATE-101-" + finger });
                gm.AddFingerprint(501, PersonType.Employee, new FingerprintData { FingerId = finger, FpData = "TEMPLATE-501-" + finger });
            }
            FrmUploadFpData form = new FrmUploadFpData(null);
            UI.Click(form, "FrmUploadFpData_Load");
            Label ready = UI.Get<Label>(form, "lblReadyToUpload");
            Assert.Equal("Ready to upload fingerprints: 2", ready.Text);

            UI.Click(form, "btnUpload_Click");

            FrmUploadFpData reopened = new FrmUploadFpData(null);
            UI.Click(reopened, "FrmUploadFpData_Load");
            // A form opened afresh counts 0, so the upload changed the store and not just the
            // label.
            Assert.Equal("Ready to upload fingerprints: 0", UI.Get<Label>(reopened, "lblReadyToUpload").Text);
            Assert.All(gm.GetFingersEnrolled(101, PersonType.Learner).Rows.Cast<DataRow>(), r => Assert.Equal(true, r["bUploaded"]));
            RestClient client = new RestClient { EndPoint = Program.restAPIUrl + "learners/101/fingerPrintData" };
            // The server is asked directly what it kept, and its rows are sorted by fingerId.
            DataRow[] kept = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(client.MakeRequest()).Select("", "fingerId");
            Assert.Equal("TEMPLATE-101-1", kept[0]["fpData"]);
            // The server's learnerFingerId for finger 1 equals the id stored locally as
            // lSolarLearnerFingerId.
            Assert.Equal(kept[0]["learnerFingerId"].ToString(),
                TestDb.Query("SELECT lSolarLearnerFingerId FROM eflearnerfingerdtls WHERE fklLearnerId = 101 AND fklFingerId = 1").Rows[0][0].ToString());
            // Finger 2 was used for attendance on the server: the server keeps its template, and so does the local store.
            Assert.NotEqual("TEMPLATE-101-2", kept[1]["fpData"]);
            Assert.Equal(kept[1]["fpData"], gm.GetFingersEnrolled(101, PersonType.Learner).Rows[1]["vsFPData"]);

            UI.Get<RadioButton>(form, "rbEmployee").Checked = true;
            // Switching to employees and uploading again marks both of 501's fingers uploaded.
            UI.Click(form, "btnUpload_Click");
            Assert.All(gm.GetFingersEnrolled(501, PersonType.Employee).Rows.Cast<DataRow>(), r => Assert.Equal(true, r["bUploaded"]));
        }

        [Fact]
        public void UpdatesSaysUpToDateOrDownloadsTheNewerPackage()
        {
            FrmUpdate form = new FrmUpdate(null);
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            // Against the original data file, no newer version is reported.
            Assert.False(form.CheckForBizClientNewVersion());

            string newer = Path.Combine(TestDb.Fresh(), "data.json");
            File.WriteAllText(newer, File.ReadAllText(DataFile).Replace("\"version\": \"1.0.0.0\"", "\"version\": \"1.0.1.0\"")
                .Replace("\"betaCenters\": []", "\"betaCenters\": [8]"));
            string files = Path.Combine(Path.GetDirectoryName(newer), "files");
            Directory.CreateDirectory(files);
            foreach (string file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(DataFile), "files")))
                File.Copy(file, Path.Combine(files, Path.GetFileName(file)));
            StartServer(newer);
            Assert.True(form.CheckForBizClientNewVersion());

            string package = Path.Combine(Application.StartupPath, "BizClientUpdate.zip");
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // Center 7 gets the normal package and beta center 8 gets the beta one. Each
                // download must match the length of the server's file.
                foreach (var center in new[] { new { id = 7, file = "BizClientUpdate.zip" }, new { id = 8, file = "BizClientUpdateBeta.zip" } })
                {
                    // Deleting the package first shows that each run downloads its own.
                    File.Delete(package);
                    Program.centerId = center.id;
                    int shown = boxes.Texts.Count;
                    form.UpdateBizClient();
                    // The update runs in the background. The wait ends when a new box appears, and
                    // the file name labels a failure.
                    Assert.True(UI.WaitFor(() => boxes.Texts.Count > shown), center.file);
                    Assert.Equal(new FileInfo(Path.Combine(files, center.file)).Length, new FileInfo(package).Length);
                    // No updater beside the test host: the user is told, and can close the form.
                    Assert.StartsWith("Error!!! while updating BizClient", boxes.Texts.Last());
                    Assert.True(UI.Get<Button>(form, "btnBizClientUpdateClose").Enabled);
                }

                // A package that can't be downloaded is not installed, even after an earlier download.
                File.Delete(Path.Combine(files, "BizClientUpdateBeta.zip"));
                // Center 8 is still set. With its package gone the update fails, and the zip from
                // the earlier run is not installed.
                form.UpdateBizClient();
                Assert.True(UI.WaitFor(() => boxes.Texts.Last().StartsWith("Update failed")));
            }
            // The downloaded package is removed from the startup folder.
            File.Delete(package);
        }
    }
}
