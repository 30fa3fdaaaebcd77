/*
 * Checks what a start shows with no settings file, that Exit writes the settings and the next
 * start reads them back, and that a settings file of seven lines is reported at start but written
 * in full at Exit.
 */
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
        // Dispose has clicked Program > Exit and waited for the program to end, so the file is
        // written; its second line holds the aperture.
        Assert.Equal("200", File.ReadAllLines(Path.Combine(Program.Folder, "kogaku.ini"))[1]);
        using (Program kogaku = new Program(keepSettings: true))
        {
            Assert.Equal("200", kogaku.Text("_frmmain", "_txtap"));
        }
    }

    [Fact]
    public void ASettingsFileThatCannotBeReadIsReportedAndStillSavedAtExit()
    {
        string ini = Path.Combine(Program.Folder, "kogaku.ini");
        // Seven lines, fewer than Exit writes; the start reports an error, which is answered Yes
        // to continue.
        File.WriteAllLines(ini, new[] { "My Scope", "125", "1250", "14", "65", "0", "Eyepiece" });
        using (Program kogaku = new Program(keepSettings: true, startError: "Basic4ppc"))
        {
            Assert.Equal("125", kogaku.Text("_frmmain", "_txtap"));
            kogaku.SetText("_frmmain", "_txtap", "200");
            kogaku.Choose("_frmmain", "_cmbred", 3);
        }
        Assert.Equal("200", File.ReadAllLines(ini)[1]);
        Assert.Equal("3", File.ReadAllLines(ini)[7]);
    }
}
