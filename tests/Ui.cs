using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShowMyFavoritePictures.Tests
{
    /// <summary>
    /// Starts the program through its Main and plays the user's part in its windows.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Runs Program.Main with args; act gets the main window once it is up and no modal
        /// window is open, then the window is closed as a user closes it.
        /// </summary>
        public static void RunMain(Action<ShowMyFavoritePicturesForm> act, params string[] args)
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            Exception failure = null;
            var quiet = false;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().ToList();
                var form = forms.OfType<ShowMyFavoritePicturesForm>().FirstOrDefault();
                // Acts on the second quiet tick in a row: a modal box that was just answered
                // ends its own loop first, and Load is over.
                if (form == null || forms.Any(f => f.Modal && f.Visible) || !quiet)
                {
                    quiet = form != null && !forms.Any(f => f.Modal && f.Visible);
                    return;
                }
                timer.Stop();
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                form.Close();
            };
            timer.Start();
            try
            {
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(ShowMyFavoritePicturesForm).Assembly.Location, args);
            }
            finally
            {
                timer.Dispose();
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Hands the next modal window to act, which must close it.
        /// </summary>
        public static void OnModal(Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null)
                {
                    return;
                }
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box and returns its text and caption.
        /// </summary>
        public static Func<string> AnswerMessageBox(DialogResult answer)
        {
            string said = null;
            OnModal(box =>
            {
                said = Field<string>(box, "msgbox_text") + "|" + box.Text;
                box.DialogResult = answer;
            });
            return () => said;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T) owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static void Click(object owner, string menuItem)
        {
            Field<ToolStripMenuItem>(owner, menuItem).PerformClick();
        }

        public static void Tick(ShowMyFavoritePicturesForm form)
        {
            typeof(ShowMyFavoritePicturesForm).GetMethod("Timer_Tick", Private).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Setting → Set Show Pictures, filled in and confirmed with OK.
        /// </summary>
        public static void SetPictures(ShowMyFavoritePicturesForm form, string xmlFile, int seconds, int random, params string[] files)
        {
            OnModal(dialog =>
            {
                var setting = (SettingForm) dialog;
                setting.FileList.Clear();
                setting.FileList.AddRange(files);
                Field<TextBox>(setting, "m_XmlFileTextBox").Text = xmlFile;
                setting.TimeInterval = seconds;
                setting.RandomPlay = random;
                Field<Button>(setting, "m_OkButton").PerformClick();
            });
            Click(form, "setShowPicturesToolStripMenuItem");
        }

        public static Image Shown(ShowMyFavoritePicturesForm form)
        {
            return Field<PictureBox>(form, "m_PictureBox").Image;
        }

        /// <summary>
        /// A new empty folder for one test's files.
        /// </summary>
        public static string Folder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Picture(string folder, string name, int width, int height)
        {
            var path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Empties the program's stored settings.
        /// </summary>
        public static void ClearSettings()
        {
            var software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software");
            if (software.OpenSubKey("ShowMyFavoritePictures") != null)
            {
                software.DeleteSubKeyTree("ShowMyFavoritePictures");
            }
            software.Close();
        }
    }
}
