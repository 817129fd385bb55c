using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ShowMyFavoritePictures.Tests
{
    public class SlideshowTests
    {
        /// <summary>
        /// Three pictures told apart by their widths: 11, 12 and 13.
        /// </summary>
        private static string[] ThreePictures()
        {
            var folder = Ui.Folder();
            return new[] { Ui.Picture(folder, "a.png", 11, 4), Ui.Picture(folder, "b.png", 12, 4), Ui.Picture(folder, "c.png", 13, 4) };
        }

        [Fact]
        public void PlayShowsEachPictureInTurnAndStopHalts()
        {
            Ui.ClearSettings();
            var files = ThreePictures();
            Ui.RunMain(form =>
            {
                Ui.SetPictures(form, "", 1, 0, files);
                Ui.Click(form, "m_PlayToolStripMenuItem1");
                var widths = new List<int> { Ui.Shown(form).Width };
                for (var i = 0; i < 6; i++)
                {
                    Ui.Tick(form);
                    widths.Add(Ui.Shown(form).Width);
                }
                Assert.Equal(new[] { 11, 12, 13, 11, 12, 13, 11 }, widths);
                Assert.Equal("Stop", Ui.Field<ToolStripMenuItem>(form, "m_PlayToolStripMenuItem").Text);

                Ui.Click(form, "m_PlayToolStripMenuItem1");
                Assert.False(Ui.Field<Timer>(form, "m_Timer").Enabled);
                Assert.Equal("Start", Ui.Field<ToolStripMenuItem>(form, "m_PlayToolStripMenuItem1").Text);
            }, "en");
        }

        [Fact]
        public void RandomPlayShowsAPictureOnEveryTick()
        {
            Ui.ClearSettings();
            var files = ThreePictures();
            Ui.RunMain(form =>
            {
                Ui.SetPictures(form, "", 1, 1, files);
                Ui.Click(form, "m_PlayToolStripMenuItem1");
                var widths = new HashSet<int>();
                for (var i = 0; i < 30; i++)
                {
                    var before = Ui.Shown(form);
                    Ui.Tick(form);
                    Assert.NotSame(before, Ui.Shown(form));
                    widths.Add(Ui.Shown(form).Width);
                }
                Assert.Equal(3, widths.Count);
            }, "en");
        }

        [Fact]
        public void AJpegIsShownUprightByItsExifOrientation()
        {
            Ui.ClearSettings();
            var folder = Ui.Folder();
            var jpeg = Path.Combine(folder, "turned.jpg");
            using (var bitmap = new Bitmap(20, 10))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                // An APP1 Exif segment right after the start marker: one IFD entry, Orientation
                // (274) = 6, little-endian.
                var exif = new byte[] { 0xFF, 0xE1, 0, 34, (byte) 'E', (byte) 'x', (byte) 'i', (byte) 'f', 0, 0,
                    (byte) 'I', (byte) 'I', 42, 0, 8, 0, 0, 0, 1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
                var bytes = stream.ToArray();
                File.WriteAllBytes(jpeg, bytes.Take(2).Concat(exif).Concat(bytes.Skip(2)).ToArray());
            }
            Ui.RunMain(form =>
            {
                Ui.SetPictures(form, "", 1, 0, jpeg);
                Ui.Click(form, "m_PlayToolStripMenuItem1");
                Assert.Equal(new Size(10, 20), Ui.Shown(form).Size);
            }, "en");
        }

        [Fact]
        public void PlayWithNoPicturesShowsTheError()
        {
            Ui.ClearSettings();
            Ui.RunMain(form =>
            {
                var said = Ui.AnswerMessageBox(DialogResult.OK);
                Ui.Click(form, "m_PlayToolStripMenuItem1");
                Assert.Equal(Properties.Resources.MessageNoFile + "|" + Properties.Resources.Error, said());
                Assert.False(Ui.Field<Timer>(form, "m_Timer").Enabled);
            }, "en");
        }

        [Fact]
        public void ABrokenPictureIsKeptOnNoAndRemovedOnYes()
        {
            Ui.ClearSettings();
            var folder = Ui.Folder();
            var xml = Path.Combine(folder, "list.xml");
            var good = Ui.Picture(folder, "a.png", 11, 4);
            var broken = Path.Combine(folder, "broken.png");
            File.WriteAllText(broken, "not a picture");
            Ui.RunMain(form =>
            {
                Ui.SetPictures(form, xml, 1, 0, good, broken);
                Ui.Click(form, "m_PlayToolStripMenuItem1");
                var table = Ui.Field<DataTable>(form, "m_PictureTable");

                var said = Ui.AnswerMessageBox(DialogResult.No);
                Ui.Tick(form);
                Assert.StartsWith(broken + Properties.Resources.ErrorPlay, said());
                Assert.Equal(2, table.Rows.Count);

                // The kept picture is passed over, and the timer waits while the question is open.
                var timer = Ui.Field<Timer>(form, "m_Timer");
                bool? timerWhileAsked = null;
                Ui.OnModal(box =>
                {
                    timerWhileAsked = timer.Enabled;
                    box.DialogResult = DialogResult.Yes;
                });
                Ui.Tick(form);
                Assert.Null(timerWhileAsked);
                Assert.Equal(11, Ui.Shown(form).Width);
                Ui.Tick(form);
                Assert.False(timerWhileAsked);
                Assert.True(timer.Enabled);
                Assert.Equal(1, table.Rows.Count);
                Assert.DoesNotContain("broken.png", File.ReadAllText(xml));
            }, "en");
        }

        [Fact]
        public void FullScreenAndAClickOnThePictureBack()
        {
            // Mono 6.8 on 64-bit reads a shown window's maximized state back as Normal (see the
            // README), so the window is left unshown here and keeps its state itself.
            using (var form = new ShowMyFavoritePicturesForm())
            {
                var menu = Ui.Field<MenuStrip>(form, "m_MenuStrip");
                var menuShown = typeof(Control).GetField("is_visible", BindingFlags.NonPublic | BindingFlags.Instance);
                Ui.Click(form, "fullScreenToolStripMenuItem");
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.False((bool) menuShown.GetValue(menu));

                var pictureBox = Ui.Field<PictureBox>(form, "m_PictureBox");
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pictureBox, new object[] { System.EventArgs.Empty });
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.True((bool) menuShown.GetValue(menu));
            }
        }

        [Fact]
        public void PublicHelpersKeepWorking()
        {
            Assert.Equal(6u, ShowMyFavoritePicturesForm.GreatestCommonDivisor(12, 18));
            Assert.Equal(7u, ShowMyFavoritePicturesForm.GreatestCommonDivisor(7, 0));
            Assert.Equal(0u, ShowMyFavoritePicturesForm.GreatestCommonDivisor(0, 0));
            using (var source = new Bitmap(8, 6))
            {
                Assert.Equal(new Size(3, 5), ShowMyFavoritePicturesForm.GetResizeImage(source, 3, 5).Size);
                Assert.Equal(new Size(4, 2), VersionForm.GetResizeImage(source, 4, 2).Size);
            }
        }
    }
}
