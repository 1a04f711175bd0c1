/*
 * Gates startup on registration: when no center is stored locally, the login dialog must return OK
 * or the program stops. The center id is then read from the first stored login row before the main
 * window runs. The static fields carry the selected course, batch and scanner between forms, along
 * with one shared database connection that the helpers open and close.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DalveLor
{
    public static class Program
    {
        public static string Title = "BizClient";
        public static OleDbConnection MSAccessCon = new OleDbConnection(ConfigurationManager.ConnectionStrings["MSAccess"].ConnectionString);
        public static string restAPIUrl = ConfigurationManager.AppSettings["restAPIUrl"];

        public static int courseId;
        public static int batchId;
        public static string courseName;
        public static string batchName;
        public static int centerId;
        public static string FingerPrintDevice;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GetMaster getMaster = new GetMaster();
            if (!getMaster.IsBizClientRegistered() && new FrmLogin().ShowDialog() != DialogResult.OK)
            {
                MessageBox.Show("This center is not registered with BizClient.", Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            centerId = Convert.ToInt32(getMaster.GetLoginMaster().Rows[0]["pklCenterId"]);
            Application.Run(new FrmMain());
        }

        public static void OpenConnection()
        {
            if (MSAccessCon.State == ConnectionState.Closed) MSAccessCon.Open();
        }

        public static void CloseConnection()
        {
            if (MSAccessCon.State == ConnectionState.Open) MSAccessCon.Close();
        }

        /// <summary>Ends the program, from any thread, as when the updater has been started.</summary>
        public static void ExitApp()
        {
            CloseConnection();
            Application.Exit();
            // Application.Exit only asks the message loops to close. Environment.Exit then ends
            // the process at once, which also works from a thread that has no message loop.
            Environment.Exit(0);
        }
    }
}
