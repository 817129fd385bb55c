using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ShowMyFavoritePictures.Tests
{
    public class SettingTests
    {
        private const string Key = @"Software\ShowMyFavoritePictures\Apl_Setting";

        private static string[] ListFile(string xmlFile)
        {
            var dataSet = new DataSet();
            dataSet.ReadXml(xmlFile);
            return dataSet.Tables["m_PictureTable"].Rows.Cast<DataRow>().Select(r => (string) r["FileName"]).ToArray();
        }

        private static string[] Rows(ShowMyFavoritePicturesForm form)
        {
            return Ui.Field<DataTable>(form, "m_PictureTable").Rows.Cast<DataRow>().Select(r => (string) r["FileName"]).ToArray();
        }

        [Fact]
        public void SetShowPicturesReplacesTheListAndWritesTheListFile()
        {
            Ui.ClearSettings();
            var folder = Ui.Folder();
            var xml = Path.Combine(folder, "list.xml");
            var files = new[] { Ui.Picture(folder, "a.png", 4, 4), Ui.Picture(folder, "b.png", 5, 5) };
            Ui.RunMain(form =>
            {
                Ui.SetPictures(form, xml, 3, 1, files);
                Assert.Equal(files, Rows(form));
                Assert.Equal(3000, Ui.Field<Timer>(form, "m_Timer").Interval);
                Assert.Equal(files, ListFile(xml));

                // Cancel changes nothing.
                Ui.OnModal(dialog => ((SettingForm) dialog).CancelButton.PerformClick());
                Ui.Click(form, "setShowPicturesToolStripMenuItem");
                Assert.Equal(files, Rows(form));
            }, "en");
        }

        [Fact]
        public void SettingsSurviveARestartAndPlayStarts()
        {
            Ui.ClearSettings();
            var folder = Ui.Folder();
            var xml = Path.Combine(folder, "list.xml");
            var files = new[] { Ui.Picture(folder, "a.png", 4, 4), Ui.Picture(folder, "b.png", 5, 5) };
            Ui.RunMain(form => Ui.SetPictures(form, xml, 7, 1, files), "en");

            var key = Registry.CurrentUser.OpenSubKey(Key);
            Assert.Equal(xml, key.GetValue("SetingXML"));
            Assert.Equal(7000, key.GetValue("Interval"));
            Assert.Equal(1, key.GetValue("RanDomPlay"));
            key.Close();

            Ui.RunMain(form =>
            {
                Assert.Equal(files, Rows(form));
                Assert.True(Ui.Field<Timer>(form, "m_Timer").Enabled);
                Assert.Equal(7000, Ui.Field<Timer>(form, "m_Timer").Interval);
                Assert.Equal("Stop", Ui.Field<ToolStripMenuItem>(form, "m_PlayToolStripMenuItem1").Text);
            }, "en");
        }

        [Fact]
        public void AStoredValueOfTheWrongTypeIsReportedAtStart()
        {
            Ui.ClearSettings();
            var key = Registry.CurrentUser.CreateSubKey(Key);
            key.SetValue("Interval", "ten");
            key.Close();
            var said = Ui.AnswerMessageBox(DialogResult.OK);
            Ui.RunMain(form => Assert.False(Ui.Field<Timer>(form, "m_Timer").Enabled), "en");
            Assert.EndsWith("|Error", said());
        }

        [Fact]
        public void ClearHistoryEmptiesTheStoredPath()
        {
            Ui.ClearSettings();
            var folder = Ui.Folder();
            var xml = Path.Combine(folder, "list.xml");
            Ui.RunMain(form => Ui.SetPictures(form, xml, 5, 0, Ui.Picture(folder, "a.png", 4, 4)), "en");
            Ui.RunMain(form => Ui.Click(form, "clearHistoryToolStripMenuItem"), "en");

            var key = Registry.CurrentUser.OpenSubKey(Key);
            Assert.Equal("", key.GetValue("SetingXML"));
            key.Close();
            Ui.RunMain(form => Assert.Empty(Rows(form)), "en");
        }
    }
}
