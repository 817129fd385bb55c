using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ShowMyFavoritePictures.Tests
{
    public class HelpVersionTests
    {
        [Theory]
        [InlineData("en")]
        [InlineData("ja")]
        [InlineData("zh")]
        public void HelpOpensTheLanguagesPdfBesideTheProgram(string language)
        {
            // Under the test host the program's folder is the host's, so the shipped PDF of this
            // language alone is put there. Mono then fails with "Access denied" on the existing
            // file (it opens no document by association) and "Cannot find" on any other.
            var shipped = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Properties", language + "Help.pdf");
            var folder = Path.Combine(Application.StartupPath, "Properties");
            var created = !Directory.Exists(folder);
            var help = Path.Combine(folder, language + "Help.pdf");
            Directory.CreateDirectory(folder);
            File.Copy(shipped, help, true);
            try
            {
                Ui.RunMain(form =>
                {
                    var said = Ui.AnswerMessageBox(DialogResult.OK);
                    Ui.Click(form, "helpToolStripMenuItem1");
                    Assert.StartsWith("Access denied", said());
                }, language);
            }
            finally
            {
                File.Delete(help);
                if (created)
                {
                    Directory.Delete(folder);
                }
            }
        }

        [Fact]
        public void VersionShowsProductVersionCopyrightAndLogo()
        {
            Ui.RunMain(form =>
            {
                Ui.Click(form, "versionToolStripMenuItem");
                var version = Application.OpenForms.OfType<VersionForm>().Single();
                Assert.Equal("ShowMyFavoritePictures", Ui.Field<Label>(version, "m_ProductNameLabel").Text);
                Assert.Equal("1.0.0", Ui.Field<Label>(version, "m_VersionLabel").Text);
                Assert.Equal("Copyright © 2026 " + Properties.Resources.Maker, Ui.Field<Label>(version, "m_CopyrightLabel").Text);
                var logo = Ui.Field<PictureBox>(version, "m_PictureBox");
                Assert.Equal(logo.Size, logo.Image.Size);

                Ui.Field<Button>(version, "m_OkButton").PerformClick();
                Assert.True(version.IsDisposed);
            }, "en");
        }
    }
}
