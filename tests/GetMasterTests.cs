using System;
using System.Data;
using System.Drawing;
using System.IO;
using DalveLor;
using Xunit;

namespace DalveLor.Tests
{
    public class GetMasterTests
    {
        readonly GetMaster gm = new GetMaster();

        public GetMasterTests() { TestDb.Fresh(); }

        [Fact]
        public void RegisteringACenterMakesTheClientRegistered()
        {
            Assert.False(gm.IsBizClientRegistered());
            DataTable login = new DataTable();
            foreach (string c in new[] { "centerCode", "centerId", "centerName", "mobileNumber", "email" }) login.Columns.Add(c);
            login.Rows.Add("C-7", "7", "Center Seven", "9000000000", "c7@example.org");

            Assert.True(gm.InsertUpdateLoginDetails("admin", "secret", login));

            Assert.True(gm.IsBizClientRegistered());
            DataRow row = gm.GetLoginMaster().Rows[0];
            Assert.Equal(7, row["pklCenterId"]);
            Assert.Equal("Center Seven", row["vsName"]);
        }

        [Fact]
        public void AttendanceUploadMarksRowsUploaded()
        {
            TestDb.AddLearners(11, 101);
            string day = DateTime.Today.ToString("yyyy-MM-dd");
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 101, 1, day + " 09:00:00", "CheckIn", 501, "FPScan", false, "", "Learner", 0, "" },
                new object[] { 101, 1, day + " 17:00:00", "CheckOut", 501, "FPScan", false, "", "Learner", 0, "" },
                new object[] { 101, 1, day + " 12:00:00", "-", 501, "FPScan", false, "", "Learner", 0, "" }), PersonType.Learner);
            Assert.Equal(2, gm.GetNotUploadedAttendanceDtlsCount(PersonType.Learner));

            DataTable pending = gm.GetLearnersAttendanceDetails(PersonType.Learner);
            Assert.Equal(2, pending.Rows.Count);
            Assert.Equal(day + " 09:00:00", pending.Rows[0]["attendanceDate"]);
            Assert.Equal(11, pending.Rows[0]["batchId"]);

            // The server's reply: the first row taken, the second refused.
            pending.Columns.Add("message");
            pending.Rows[0]["message"] = "success";
            pending.Rows[0]["uploaded"] = true;
            pending.Rows[0]["uploadDate"] = DateTime.Now;
            pending.Rows[1]["message"] = "failed";
            Assert.Equal(1, gm.UpdateInsertLearnerAttendanceDtls(pending));
            Assert.Equal(1, gm.GetNotUploadedAttendanceDtlsCount(PersonType.Learner));

            // The same row downloaded back from the server as uploaded.
            DataTable downloaded = TestDb.Attendance(new object[] { 101, 1, day + " 17:00:00", "CheckOut", 501, "FPScan", true, DateTime.Now.ToString(), "Learner", 0, "" });
            Assert.Equal(1, gm.UpdateDownloadedAttendanceData(downloaded, PersonType.Learner));
            Assert.Equal(0, gm.GetNotUploadedAttendanceDtlsCount(PersonType.Learner));
        }

        [Fact]
        public void ArchivingMovesUploadedRowsOfOtherFingersToHistory()
        {
            TestDb.AddLearners(11, 101);
            string day = DateTime.Today.ToString("yyyy-MM-dd");
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 101, 12, day + " 09:00:00", "CheckIn", 501, "FPScan", true, day + " 10:00:00", "Learner", 0, "" },
                new object[] { 101, 12, day + " 17:00:00", "CheckOut", 501, "FPScan", false, "", "Learner", 0, "" },
                new object[] { 101, 1, day + " 09:30:00", "CheckIn", 502, "FPScan", true, day + " 10:00:00", "Learner", 0, "" }), PersonType.Learner);

            gm.CreateAttendanceHistoryTable();
            Assert.True(gm.DeleteInsertAttendance());

            DataTable history = TestDb.Query("SELECT * FROM eflearnerattendancedtls_history");
            DataTable left = TestDb.Query("SELECT * FROM eflearnerattendancedtls");
            Assert.Single(history.Rows);
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 9, 0, 0), history.Rows[0]["dtAttendanceDate"]);
            Assert.Equal(true, history.Rows[0]["bUploaded"]);
            Assert.Equal(2, left.Rows.Count);
        }

        [Fact]
        public void DuplicatePhotoIsFoundInTheBatchFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "11", "Photo"));
            using (Bitmap photo = new Bitmap(40, 50))
            {
                using (Graphics g = Graphics.FromImage(photo)) g.FillEllipse(Brushes.Brown, 5, 5, 30, 40);
                photo.Save(Path.Combine(dir, "11", "Photo", "F-101.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            ImageScan scan = new ImageScan();
            string formNo;

            Assert.True(scan.checkDuplicate(dir, "11", ImageScan.LoadBitmap(Path.Combine(dir, "11", "Photo", "F-101.jpg")), out formNo));
            Assert.Equal("F-101", formNo);
            Assert.False(scan.checkDuplicate(dir, "11", new Bitmap(40, 50), out formNo));
            Assert.Equal("", formNo);
        }

        [Fact]
        public void JetRules_SlotsStringJoinAndDeleteStar()
        {
            TestDb.AddLearners(11, 101, 102);
            TestDb.AddLearners(12, 103);
            // Slots in text order: role, batch, code, name; "+ '%'" joins the search text.
            DataTable found = gm.SearchLearners("11", "Learner 10");
            Assert.Equal(2, found.Rows.Count);
            Assert.Equal("No", found.Rows[0]["vsEnrolled"]);
            Assert.Single(gm.SearchLearners("11", "L102").Rows);

            // Each store of the courses first empties the table with "DELETE *".
            TestDb.Courses();
            DataTable courses = gm.GetCourseMaster();
            Assert.Equal(2, courses.Rows.Count);
            courses.Rows.RemoveAt(1);
            Assert.True(gm.InsertUpdateCourseDetails(courses));
            Assert.Single(gm.GetCourseMaster().Rows);
        }

        [Fact]
        public void JetRules_DatesAndShiftFormats()
        {
            DataTable batches = new DataTable();
            foreach (string c in new[] { "pklBatchId", "vsBatchName", "fklCourseId", "dtStartDate", "dtEndDate", "shiftStartTime", "shiftEndTime" }) batches.Columns.Add(c);
            batches.Columns["dtStartDate"].DataType = typeof(DateTime);
            batches.Columns["dtEndDate"].DataType = typeof(DateTime);
            batches.Rows.Add(11, "Morning", 1, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), "08:00:00", "12:00:00");
            Assert.True(gm.InsertUpdateBatchWithShiftDetails(batches));
            Assert.Equal(DateTime.Today.AddDays(-10), gm.GetBatchMaster(1).Rows[0]["dtStartDate"]);

            string day = DateTime.Today.ToString("yyyy-MM-dd");
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 201, 1, day + " 09:00:00", "CheckIn", 601, "FPScan", false, "", "Employee", 0, "" },
                new object[] { 201, 1, day + " 13:00:00", "CheckOut", 601, "FPScan", false, "", "Employee", 0, "" }), PersonType.Employee);

            // Only the scan inside the batch's shift is sent with that batch.
            DataTable pending = gm.GetLearnersAttendanceDetails(PersonType.Employee);
            Assert.Single(pending.Rows);
            Assert.Equal(day + " 09:00:00", pending.Rows[0]["attendanceDate"]);
            Assert.Equal(DBNull.Value, pending.Rows[0]["uploadDate"]);

            DataTable month = gm.GetCourseBatchWiseAttedanceDetails(201, DateTime.Today.Month, DateTime.Today.Year);
            Assert.Equal(2, month.Rows.Count);
            Assert.IsType<DateTime>(month.Rows[0]["dtAttendanceDate"]);
            DataTable dates = gm.GetPresentAttendanceDates();
            Assert.Equal(DateTime.Today.ToShortDateString(), dates.Rows[0]["dtAttendanceDate"]);
        }
    }
}
