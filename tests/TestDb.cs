/*
 * Sets up a new temporary database for each test and seeds it through the program's own GetMaster
 * methods, so the rows match what the program stores itself. Fresh must run first, because every
 * later step writes through the connection it assigns to Program.MSAccessCon. Center runs the
 * usual setup in order: fresh database, driver file, registration, courses, learners, employees
 * and the selected course and batch. Query reads through that same connection, and StartServer
 * serves a data file on the server address from the program's settings.
 */
extern alias app;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DalveLor;
using AppOleDb = app::System.Data.OleDb;

namespace DalveLor.Tests
{
    /// <summary>Points the program at a new, empty database made from the shipped script.</summary>
    static class TestDb
    {
        public static string Fresh()
        {
            // A new GUID folder per call, so no two tests ever share a database or script.
            string dir = Path.Combine(Path.GetTempPath(), "dalvelor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Only the script is copied. The .accdb named on the next lines is not created here.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalveLor.sql"), Path.Combine(dir, "DalveLor.sql"));
            Program.CloseConnection();
            // The connection object is only built here; Query and the GetMaster calls use
            // whichever connection the last Fresh set.
            Program.MSAccessCon = new AppOleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.Combine(dir, "DalveLor.accdb"));
            return dir;
        }

        /// <summary>A registered center, 7, as the registration stores it.</summary>
        public static void Register()
        {
            DataTable login = new DataTable();
            // Every column is untyped, and center id 7 matches the centerId that AddLearners gives
            // each learner.
            foreach (string c in new[] { "centerCode", "centerId", "centerName", "mobileNumber", "email" }) login.Columns.Add(c);
            login.Rows.Add("C-7", "7", "Center Seven", "9000000000", "c7@example.org");
            new GetMaster().InsertUpdateLoginDetails("admin", "secret", login);
        }

        /// <summary>Course 1 with batches 11 and 12, and course 2 with batch 21, as SYNC stores them.</summary>
        public static void Courses()
        {
            DataTable courses = new DataTable();
            courses.Columns.Add("pklCourseId", typeof(int));
            courses.Columns.Add("vsCourseName");
            courses.Columns.Add("lCourseDuration", typeof(int));
            courses.Rows.Add(1, "Basic", 90);
            courses.Rows.Add(2, "Advanced", 120);
            new GetMaster().InsertUpdateCourseDetails(courses);
            DataTable batches = new DataTable();
            foreach (string c in new[] { "pklBatchId", "vsBatchName", "fklCourseId", "dtStartDate", "dtEndDate", "shiftStartTime", "shiftEndTime" }) batches.Columns.Add(c);
            // The chained assignment makes both date columns DateTime; the rest stay strings.
            batches.Columns["dtStartDate"].DataType = batches.Columns["dtEndDate"].DataType = typeof(DateTime);
            // The dates run from ten days ago to ten days ahead and the shift covers the whole
            // day, so each batch counts as running at any hour the test is run.
            batches.Rows.Add(11, "Morning", 1, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), "00:00:00", "23:59:59");
            batches.Rows.Add(12, "Evening", 1, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), "00:00:00", "23:59:59");
            batches.Rows.Add(21, "Accounts", 2, DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), "00:00:00", "23:59:59");
            new GetMaster().InsertUpdateBatchWithShiftDetails(batches);
        }

        /// <summary>The scanner driver file in the program's folder, as its download leaves it; returns its path.</summary>
        public static string Driver()
        {
            // IntPtr.Size * 8 gives the process bitness, so a 64-bit test run names NBioBSP64.dll
            // and a 32-bit run names NBioBSP32.dll.
            string driver = Path.Combine(Application.StartupPath, "NBioBSP" + IntPtr.Size * 8 + ".dll");
            // The true overwrite flag lets the driver be copied again over an earlier copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server", "files", Path.GetFileName(driver)), driver, true);
            return driver;
        }

        /// <summary>A registered center with its courses, learners 101 and 102 of batch 11 (selected), employee 501, and the scanner driver.</summary>
        public static void Center()
        {
            Fresh();
            Driver();
            Register();
            Courses();
            AddLearners(11, 101, 102);
            AddEmployees(501);
            // These are the selected course and batch: course 1 and batch 11, the batch that holds
            // learners 101 and 102.
            Program.courseId = 1;
            Program.batchId = 11;
        }

        /// <summary>Learners of a batch, stored as the learner download stores them.</summary>
        public static void AddLearners(int batchId, params int[] learnerIds)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "learnerId", "batchId", "centerId", "learnerUUID", "fName", "mName", "lname", "certName", "gender", "mobile1", "dob", "learningStartDate", "learningEndDate" })
                dt.Columns.Add(c);
            // The learning period runs from 30 days ago to 30 days ahead and is written as
            // yyyy-MM-dd text.
            foreach (int id in learnerIds)
                dt.Rows.Add(id, batchId, 7, "L" + id, "First" + id, "", "Last", "Learner " + id, "Male", "9000000000", "2000-01-01",
                    DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"));
            // A ProgressBar that is never shown, created only because the method takes one by ref.
            ProgressBar bar = new ProgressBar();
            new GetMaster().UpdateInsertLearnerData(dt, ref bar, batchId);
        }

        /// <summary>Employees of center 7, stored as the employee download stores them.</summary>
        public static void AddEmployees(params int[] employeeIds)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "employeeId", "name", "gender", "dob", "email", "mobile" }) dt.Columns.Add(c);
            foreach (int id in employeeIds) dt.Rows.Add(id, "Employee " + id, "Female", "1990-01-01", "e" + id + "@example.org", "9100000000");
            ProgressBar bar = new ProgressBar();
            new GetMaster().SaveEmployeeData(dt, ref bar);
        }

        /// <summary>Attendance rows, stored as the attendance download stores them.</summary>
        public static DataTable Attendance(params object[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "learnerId", "fingerId", "attendanceDate", "status", "learnerFingerId", "mode", "uploaded", "uploadDate", "personRole", "smsSent", "smsSentDate" })
                dt.Columns.Add(c);
            // Each inner array fills one row, its values in the column order above, with learnerId
            // first.
            foreach (object[] r in rows) dt.Rows.Add(r);
            return dt;
        }

        /// <summary>
        /// data.json in the server folder beside the test binaries, for passing to StartServer.
        /// </summary>
        public static readonly string ServerData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server", "data.json");

        /// <summary>The server stand-in, serving the given data on the address in App.config.</summary>
        public static DalveLor.Stubs.Server StartServer(string dataFile)
        {
            DalveLor.Stubs.Server server = new DalveLor.Stubs.Server(dataFile, new Uri(Program.restAPIUrl).GetLeftPart(UriPartial.Authority) + "/");
            server.Start();
            return server;
        }

        /// <summary>Reads the database as the program's own queries do.</summary>
        public static DataTable Query(string sql)
        {
            DataTable dt = new DataTable();
            new AppOleDb.OleDbDataAdapter(sql, Program.MSAccessCon).Fill(dt);
            return dt;
        }
    }
}
