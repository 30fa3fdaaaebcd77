using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsOnTheMainScreenWithTheDefaultSettings()
    {
        using (Program kogaku = new Program())
        {
            Assert.Equal("My Scope", kogaku.Text("_frmmain", "_txtscope"));
            Assert.Equal("125", kogaku.Text("_frmmain", "_txtap"));
            Assert.Equal("1250", kogaku.Text("_frmmain", "_txtfl"));
            Assert.Equal("14", kogaku.Text("_frmmain", "_txtoc"));
            Assert.Equal("65", kogaku.Text("_frmmain", "_txtfov"));
            Assert.Equal("0", kogaku.Text("_frmmain", "_txtobs"));
            Assert.Equal("Eyepiece", kogaku.Text("_frmmain", "_cmbcam"));
            Assert.Equal("1.00", kogaku.Text("_frmmain", "_cmbred"));
            Assert.Equal("Main - Telescope Parameters", kogaku.Text("_frmmain", "_imagebutton42"));
        }
    }

    [Fact]
    public void ExitKeepsAChangedSettingForTheNextStart()
    {
        using (Program kogaku = new Program())
        {
            kogaku.SetText("_frmmain", "_txtap", "200");
        }
        Assert.Equal("200", File.ReadAllLines(Path.Combine(Program.Folder, "kogaku.ini"))[1]);
        using (Program kogaku = new Program(keepSettings: true))
        {
            Assert.Equal("200", kogaku.Text("_frmmain", "_txtap"));
        }
    }
}
