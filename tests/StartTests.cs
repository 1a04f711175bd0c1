/*
 * Drives a fresh install from start to finish. A WhenShown hook fills the login form, first with a
 * wrong password and then the right one. RunMain then starts Main and works the dashboard's course
 * and batch picker. Meanwhile a MessageBoxes timer answers and records every box that opens. The
 * assertions after the loop check the static Program state the run left behind.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalveLor.Tests
{
    public class StartTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test starts its own stub server and
        /// Dispose stops it.
        /// </summary>
        readonly DalveLor.Stubs.Server server = TestDb.StartServer(TestDb.ServerData);

        public void Dispose() { server.Stop(); }

        [Fact]
        public void ANewInstallationLogsInThenShowsTheDashboardAndThePickerChangesCourseAndBatch()
        {
            TestDb.Fresh();
            TestDb.Courses();
            string shownCourse = null, shownBatch = null;

            using (MessageBoxes boxes = new MessageBoxes())
            {
                // The hook is registered before Main runs, so it fires inside whichever loop shows
                // the login form.
                UI.WhenShown(f => f is FrmLogin, login =>
                {
                    UI.Get<TextBox>(login, "txtUserName").Text = "admin";
                    UI.Get<TextBox>(login, "txtPassword").Text = "wrong";
                    UI.Click(login, "btnOk_Click");
                    Assert.StartsWith("Login failed", boxes.Texts.Single());
                    // A failed login must leave IsBizClientRegistered false.
                    Assert.False(new GetMaster().IsBizClientRegistered());
                    UI.Get<TextBox>(login, "txtPassword").Text = "secret";
                    UI.Click(login, "btnOk_Click");
                });
                UI.RunMain(main =>
                {
                    FrmNavigate dashboard = (FrmNavigate)main.Controls[0];
                    Assert.Equal(1, Program.courseId);
                    Assert.Equal(11, Program.batchId);
                    shownCourse = UI.Get<Label>(dashboard, "lblSelectedCourse").Text;

                    UI.Click(dashboard, "picbxChangeCourseBatch_Click");
                    // Index 1 picks the second batch, which the final asserts expect as batch 12,
                    // "Evening".
                    UI.Get<ComboBox>(dashboard, "cmbBatch").SelectedIndex = 1;
                    UI.Click(dashboard, "btnChangeCourseBatch_Click");
                    // Opening the picker again and leaving it without OK keeps the chosen batch.
                    UI.Click(dashboard, "picbxChangeCourseBatch_Click");
                    shownBatch = UI.Get<Label>(dashboard, "lblSelectedBatch").Text;
                });
                Assert.Single(boxes.Texts);
            }

            // These values are read after Main returns, since Program's static fields keep them.
            Assert.Equal(7, Program.centerId);
            Assert.Equal("Center Seven", new GetMaster().GetLoginMaster().Rows[0]["vsName"]);
            Assert.Equal("Basic", shownCourse);
            Assert.Equal(12, Program.batchId);
            Assert.Equal("Evening", shownBatch);
        }
    }
}
