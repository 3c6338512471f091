using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DradaRia.Tests
{
    public class StartTests : Robot
    {
        [Fact]
        public void MainOpensTheRobotWindowWithItsImagesAndButtons()
        {
            FormRobot opened = null;
            // Main blocks in Application.Run, so this timer, polling every 200 ms on the same
            // thread, finds the new FormRobot, checks it, and closes it to let Main return.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The form made by the Robot constructor is also open, so it is excluded.
                opened = Application.OpenForms.OfType<FormRobot>().LastOrDefault(f => f != Form);
                if (opened != null)
                {
                    timer.Stop();
                    Assert.NotNull(opened.Icon);
                    Assert.NotNull(opened.Controls.Find("bouton_envoyer", true).OfType<PictureBox>().Single().BackgroundImage);
                    Assert.Equal(new[] { "Actualiser Email", "Actualiser Mailing", "Actualiser Prel.", "Actualiser REN Prel.", "Actualiser REN-15", "Actualiser REN-35", "Actualiser SMS", "Envoyer", "Excel" },
                        opened.Controls.OfType<Button>().Select(b => b.Text).OrderBy(t => t));
                    opened.Close();
                }
            };
            timer.Start();
            typeof(FormRobot).Assembly.EntryPoint.Invoke(null, null);
            Assert.Equal("Robot Relances", opened.Text);
        }

        [Fact]
        public void ExcelExportsTheGridHeaderAndRows()
        {
            Click("btn_sms_clients");
            // Removed first, so the file read below can only come from this export.
            File.Delete(Path.Combine(Out, "excel.csv"));

            Click("btn_xls");

            // The first line is the column header, then one line per grid row.
            Assert.Equal(new[] { "numero", "87330001", "87330002", "89330003" }, File.ReadAllLines(Path.Combine(Out, "excel.csv")));
        }
    }
}
