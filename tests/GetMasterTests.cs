/*
 * Tests GetMaster and ImageScan directly, on a store that TestDb.Fresh resets before each test.
 * The GetMaster cases cover center registration and password storage, per-row tolerance when
 * importing learners, and the upload and download flags of attendance. They also cover archiving
 * to a history table and the Jet query rules: parameter order, string joins, DELETE * and the
 * formats of dates and shifts. The ImageScan cases build small bitmaps in memory or in a temporary
 * folder. They check the duplicate search, the colour and overlay tests, the corner, side and
 * contrast tests and the size test.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DalveLor;
using Xunit;

namespace DalveLor.Tests
{
    public class GetMasterTests
    {
        readonly GetMaster gm = new GetMaster();

        /// <summary>
        /// Every test starts with an empty, unregistered store, which the first test relies on.
        /// </summary>
        public GetMasterTests() { TestDb.Fresh(); }

        [Fact]
        public void RegisteringACenterMakesTheClientRegistered()
        {
            Assert.False(gm.IsBizClientRegistered());
            DataTable login = new DataTable();
            // These are the center fields registration reads. centerId arrives as the text "7" and
            // is read back as the number 7.
            foreach (string c in new[] { "centerCode", "centerId", "centerName", "mobileNumber", "email" }) login.Columns.Add(c);
            login.Rows.Add("C-7", "7", "Center Seven", "9000000000", "c7@example.org");

            Assert.True(gm.InsertUpdateLoginDetails("admin", "secret", login));

            Assert.True(gm.IsBizClientRegistered());
            DataRow row = gm.GetLoginMaster().Rows[0];
            Assert.Equal(7, row["pklCenterId"]);
            Assert.Equal("Center Seven", row["vsName"]);
            // Only a salted hash of the password is kept.
            Assert.DoesNotContain("secret", row["vsPassword"].ToString());
            Assert.Equal(2, row["vsPassword"].ToString().Split(':').Length);
        }

        [Fact]
        public void ALearnerRowThatFailsDoesNotStopTheRowsAfterIt()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "learnerId", "batchId", "centerId", "learnerUUID", "fName", "mName", "lname", "certName", "gender", "mobile1", "dob", "learningStartDate", "learningEndDate" })
                dt.Columns.Add(c);
            // Row 101 has an unreadable birth date and fails. Row 102 after it is still stored, so
            // the return value is 1.
            dt.Rows.Add(101, 11, 7, "L101", "A", "", "B", "Bad Date", "Male", "9", "not a date", "2026-12-01", "2027-02-28");
            dt.Rows.Add(102, 11, 7, "L102", "C", "", "D", "Good Row", "Male", "9", "2000-01-01", "2026-12-01", "2027-02-28");
            // The method takes the bar by ref to report progress, so a real ProgressBar is passed.
            System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();
            // MessageBoxes catches any message the failing row raises, so the test does not block.
            using (MessageBoxes boxes = new MessageBoxes())
                Assert.Equal(1, gm.UpdateInsertLearnerData(dt, ref bar, 11));
            Assert.Equal(102, gm.getLearnerIdFromSolarLearnerId("102"));
        }

        [Fact]
        public void AttendanceUploadMarksRowsUploaded()
        {
            TestDb.AddLearners(11, 101);
            string day = DateTime.Today.ToString("yyyy-MM-dd");
            // Learner 101 gets three rows: CheckIn, CheckOut and one with status "-". The "-" row
            // is not counted as pending, so the count is 2.
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 101, 1, day + " 09:00:00", "CheckIn", 501, "FPScan", false, "", "Learner", 0, "" },
                new object[] { 101, 1, day + " 17:00:00", "CheckOut", 501, "FPScan", false, "", "Learner", 0, "" },
                new object[] { 101, 1, day + " 12:00:00", "-", 501, "FPScan", false, "", "Learner", 0, "" }), PersonType.Learner);
            Assert.Equal(2, gm.GetNotUploadedAttendanceDtlsCount(PersonType.Learner));

            DataTable pending = gm.GetLearnersAttendanceDetails(PersonType.Learner);
            Assert.Equal(2, pending.Rows.Count);
            // The first pending row is the 09:00 check-in. Its date comes back as text in the
            // stored format, with batch 11 taken from the learner.
            Assert.Equal(day + " 09:00:00", pending.Rows[0]["attendanceDate"]);
            Assert.Equal(11, pending.Rows[0]["batchId"]);

            // The server's reply: the first row taken, the second refused.
            pending.Columns.Add("message");
            pending.Rows[0]["message"] = "success";
            pending.Rows[0]["uploaded"] = true;
            pending.Rows[0]["uploadDate"] = DateTime.Now;
            pending.Rows[1]["message"] = "failed";
            // Only the row whose message is success is stored as uploaded: one of two, leaving one
            // pending.
            Assert.Equal(1, gm.UpdateInsertLearnerAttendanceDtls(pending));
            Assert.Equal(1, gm.GetNotUploadedAttendanceDtlsCount(PersonType.Learner));

            // The same row downloaded back from the server as uploaded.
            DataTable downloaded = TestDb.Attendance(new object[] { 101, 1, day + " 17:00:00", "CheckOut", 501, "FPScan", true, DateTime.Now.ToString(), "Learner", 0, "" });
            // The downloaded 17:00 CheckOut carries the uploaded flag and updates the existing
            // row, so no row remains pending.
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

            // The history table must exist before DeleteInsertAttendance moves rows into it.
            gm.CreateAttendanceHistoryTable();
            // Of the three rows, only the uploaded 09:00 row of finger 12 moves. Its not-uploaded
            // 17:00 twin stays, and so does the uploaded 09:30 row of finger 1, leaving two.
            Assert.True(gm.DeleteInsertAttendance());

            DataTable history = TestDb.Query("SELECT * FROM eflearnerattendancedtls_history");
            DataTable left = TestDb.Query("SELECT * FROM eflearnerattendancedtls");
            Assert.Single(history.Rows);
            // History keeps the check-in as a DateTime at 09:00 today, with bUploaded still true.
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 9, 0, 0), history.Rows[0]["dtAttendanceDate"]);
            Assert.Equal(true, history.Rows[0]["bUploaded"]);
            Assert.Equal(2, left.Rows.Count);
        }

        [Fact]
        public void DuplicatePhotoIsFoundInTheBatchFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"));
            // checkDuplicate searches root/batch/Photo. The photo is saved under 11/Photo with its
            // form number as the file name.
            Directory.CreateDirectory(Path.Combine(dir, "11", "Photo"));
            using (Bitmap photo = new Bitmap(40, 50))
            {
                using (Graphics g = Graphics.FromImage(photo)) g.FillEllipse(Brushes.Brown, 5, 5, 30, 40);
                photo.Save(Path.Combine(dir, "11", "Photo", "F-101.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            ImageScan scan = new ImageScan();
            string formNo;

            // The same picture, loaded back, matches and returns the file name without its
            // extension as formNo. A blank bitmap matches nothing and leaves formNo empty.
            Assert.True(scan.checkDuplicate(dir, "11", ImageScan.LoadBitmap(Path.Combine(dir, "11", "Photo", "F-101.jpg")), out formNo));
            Assert.Equal("F-101", formNo);
            Assert.False(scan.checkDuplicate(dir, "11", new Bitmap(40, 50), out formNo));
            Assert.Equal("", formNo);
        }

        /// <summary>An 80 x 107 white picture with the given rectangles filled.</summary>
        static PictureBox Picture(params object[] fills)
        {
            // Fills arrive as colour, rectangle pairs. The rest of the image is white.
            Bitmap image = new Bitmap(80, 107);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                for (int i = 0; i < fills.Length; i += 2) using (Brush b = new SolidBrush((Color)fills[i])) g.FillRectangle(b, (Rectangle)fills[i + 1]);
            }
            return new PictureBox { Image = image };
        }

        [Fact]
        public void ImageChecksReadTheWholePictureAndDifferencesEitherWay()
        {
            ImageScan scan = new ImageScan();
            // A grey top row over a coloured body is neither black and white nor a plain overlay.
            PictureBox body = Picture(Color.FromArgb(220, 150, 150), new Rectangle(0, 1, 80, 106));
            Assert.False(scan.isBlackAndWhite((Bitmap)body.Image));
            Assert.Equal(ImageScan.CheckOverlay.coRed, scan.checkOverlay(ref body));
            // A dark top-left corner is as far from the top-right one as a light one would be.
            PictureBox corner = Picture(Color.Black, new Rectangle(0, 0, 20, 20), Color.Gray, new Rectangle(30, 95, 20, 12));
            Assert.False(scan.IsPhoto(ref corner));
            // A black strip 20 pixels wide down the whole left side stops the picture passing as a
            // signature.
            PictureBox darkLeft = Picture(Color.Black, new Rectangle(0, 0, 20, 107));
            Assert.False(scan.isSign(ref darkLeft));
            // A bar along the bottom, light in its centre: the contrast is read on the same points in every channel.
            PictureBox bar = Picture(Color.FromArgb(100, 100, 100), new Rectangle(0, 90, 38, 17), Color.FromArgb(100, 100, 100), new Rectangle(43, 90, 37, 17));
            Assert.True(scan.checkColorContrast(ref bar));
            // A bitmap 100 wide fails the check for 80 x 107.
            Assert.False(scan.checkDimention(new Bitmap(100, 107), 80, 107));
        }

        [Fact]
        public void JetRules_SlotsStringJoinAndDeleteStar()
        {
            // Batch 11 holds learners 101 and 102, and batch 12 holds 103.
            TestDb.AddLearners(11, 101, 102);
            TestDb.AddLearners(12, 103);
            // Slots in text order: role, batch, code, name; "+ '%'" joins the search text.
            DataTable found = gm.SearchLearners("11", "Learner 10");
            Assert.Equal(2, found.Rows.Count);
            Assert.Equal("No", found.Rows[0]["vsEnrolled"]);
            // A code search narrows the result to exactly one learner.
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
            // The dates are typed DateTime, and reading them back gives the same day.
            batches.Columns["dtStartDate"].DataType = typeof(DateTime);
            batches.Columns["dtEndDate"].DataType = typeof(DateTime);
            // Batch 11 of course 1 runs from 10 days ago to 10 days ahead with an 08:00 to 12:00
            // shift, so today falls inside it.
            batches.Rows.Add(11, "Morning", 1, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), "08:00:00", "12:00:00");
            Assert.True(gm.InsertUpdateBatchWithShiftDetails(batches));
            Assert.Equal(DateTime.Today.AddDays(-10), gm.GetBatchMaster(1).Rows[0]["dtStartDate"]);

            string day = DateTime.Today.ToString("yyyy-MM-dd");
            // Employee 201 checks in at 09:00 and out at 13:00, and only 09:00 lies inside the
            // 08:00 to 12:00 shift.
            gm.SaveDownloadedAttendanceData(TestDb.Attendance(
                new object[] { 201, 1, day + " 09:00:00", "CheckIn", 601, "FPScan", false, "", "Employee", 0, "" },
                new object[] { 201, 1, day + " 13:00:00", "CheckOut", 601, "FPScan", false, "", "Employee", 0, "" }), PersonType.Employee);

            // Only the scan inside the batch's shift is sent with that batch.
            DataTable pending = gm.GetLearnersAttendanceDetails(PersonType.Employee);
            Assert.Single(pending.Rows);
            Assert.Equal(day + " 09:00:00", pending.Rows[0]["attendanceDate"]);
            // A row that is not uploaded has DBNull for uploadDate, not an empty string.
            Assert.Equal(DBNull.Value, pending.Rows[0]["uploadDate"]);

            // The month view keeps both scans, with real DateTime values.
            DataTable month = gm.GetCourseBatchWiseAttedanceDetails(201, DateTime.Today.Month, DateTime.Today.Year);
            Assert.Equal(2, month.Rows.Count);
            Assert.IsType<DateTime>(month.Rows[0]["dtAttendanceDate"]);
            DataTable dates = gm.GetPresentAttendanceDates();
            // Present dates come back as text in the current culture's short date format.
            Assert.Equal(DateTime.Today.ToShortDateString(), dates.Rows[0]["dtAttendanceDate"]);
        }
    }
}
