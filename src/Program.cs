using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace ShowMyFavoritePictures {
    static class Program {
        /// <summary>
        /// The main entry point for the app.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            //enables visual controls
            Application.EnableVisualStyles();
            //application does not process compatible text rendering default value
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length > 0) {
                SetLanguage(args[0]);
            }

            //start application
            Application.Run(new ShowMyFavoritePicturesForm());
        }

        private static void SetLanguage(String language) {
            var cultureInfo = CultureInfo.CurrentCulture;

            if (language == "en" || language == "zh" || language == "ja-JP" || language == "ja") {
                cultureInfo = CultureInfo.GetCultureInfo(language);
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }

            switch (cultureInfo.LCID) {
                case 17:
                case 1041:
                    cultureInfo = CultureInfo.GetCultureInfo(1041);
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    break;

                case 4:
                case 1028:
                case 2052:
                case 3076:
                case 4100:
                case 5124:
                case 30724:
                case 31748:
                    cultureInfo = CultureInfo.GetCultureInfo(30724);
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    break;

                default:
                    break;
            }
        }
    }
}
