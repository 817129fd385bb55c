using Xunit;

namespace ShowMyFavoritePictures.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("en", "Setting", "Full Screen")]
        [InlineData("ja", "設定", "全画面表示")]
        [InlineData("zh", "设置", "全屏")]
        public void StartInLanguageShowsItsMenus(string language, string setting, string fullScreen)
        {
            Ui.ClearSettings();
            Ui.RunMain(form =>
            {
                Assert.Equal(setting, Ui.Field<System.Windows.Forms.ToolStripMenuItem>(form, "settingToolStripMenuItem").Text);
                Assert.Equal(fullScreen, Ui.Field<System.Windows.Forms.ToolStripMenuItem>(form, "fullScreenToolStripMenuItem").Text);
            }, language);
        }
    }
}
