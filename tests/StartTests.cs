using System.Windows.Forms;
using Xunit;

namespace DalveLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheDashboardAndThePickerChangesCourseAndBatch()
        {
            TestDb.Fresh();
            TestDb.Register();
            TestDb.Courses();
            string shownCourse = null, shownBatch = null;

            UI.RunMain(main =>
            {
                FrmNavigate dashboard = (FrmNavigate)main.Controls[0];
                Assert.Equal(1, Program.courseId);
                Assert.Equal(11, Program.batchId);
                shownCourse = UI.Get<Label>(dashboard, "lblSelectedCourse").Text;

                UI.Click(dashboard, "picbxChangeCourseBatch_Click");
                UI.Get<ComboBox>(dashboard, "cmbBatch").SelectedIndex = 1;
                UI.Click(dashboard, "btnChangeCourseBatch_Click");
                shownBatch = UI.Get<Label>(dashboard, "lblSelectedBatch").Text;
            });

            Assert.Equal(7, Program.centerId);
            Assert.Equal("Basic", shownCourse);
            Assert.Equal(12, Program.batchId);
            Assert.Equal("Evening", shownBatch);
        }
    }
}
