/*
 * Works the main screen's Program menu: About, Registration, the reminder of an unregistered copy,
 * the backlight option and the two help pages. Each test runs a fresh copy; dialogs are found by
 * their title and closed before Dispose clicks Exit.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ProgramMenuTests
{
    [Fact]
    public void AboutShowsWhatKogakuIsAndReturns()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Program", "About");
            Assert.StartsWith("KOGAKU\r\n\r\nTelescope and optics calculator", kogaku.Text("_frmabout", "_lababout"));
            Assert.EndsWith("ZalroVia", kogaku.Text("_frmabout", "_lababout"));
            // Closing the about screen brings the main screen back to the front.
            kogaku.Close(kogaku.Screen("_frmabout"));
            Assert.NotNull(kogaku.Screen("_frmmain"));
        }
    }

    [Fact]
    public void AWrongRegistrationKeyIsRefused()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Program", "Registration");
            Form input = kogaku.Dialog("Registration");
            kogaku.Ui(() => input.Controls.Find("text", false).Single().Text = "KOGAKU-1234");
            // The key is accepted through BeginInvoke, so the test is not held while the error box
            // it raises stays open.
            kogaku.Ui(() => input.BeginInvoke((Action)(() => ((Button)input.AcceptButton).PerformClick())));
            // The error title begins with a space; after it is closed, Registration is still
            // enabled.
            kogaku.Close(kogaku.Dialog(" Error"));
            Assert.True(kogaku.MenuItem("_frmmain", "Program", "Registration").Enabled);
        }
    }

    [Fact]
    public void AnUnregisteredCopyIsRemindedWhenItsTimerTicks()
    {
        using (Program kogaku = new Program())
        {
            // No action is needed: a fresh start shows the reminder within 75 seconds, longer than
            // the usual 20-second wait.
            kogaku.Close(kogaku.Dialog(" Registration", 75));
        }
    }

    [Fact]
    public void BacklightTogglesItsCheckMark()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Program", "Force Backlight ON");
            Assert.True(kogaku.MenuItem("_frmmain", "Program", "Force Backlight ON").Checked);
            kogaku.Menu("_frmmain", "Program", "Force Backlight ON");
            Assert.False(kogaku.MenuItem("_frmmain", "Program", "Force Backlight ON").Checked);
        }
    }

    [Fact]
    public void HelpAndFormulaeOpenTheirPagesWithTheSystemsHandler()
    {
        string bin = Path.Combine(Path.GetTempPath(), "kogaku-handler");
        string opened = Path.Combine(bin, "opened");
        Directory.CreateDirectory(bin);
        File.Delete(opened);
        // A script named xdg-open, put first on PATH, appends each argument it gets to a file, so
        // the pages opened can be read back in order.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
        // Without the execute bit the script could not be run.
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            using (Program kogaku = new Program())
            {
                kogaku.Menu("_frmmain", "Program", "Kogaku Help");
                kogaku.Menu("_frmmain", "Program", "Formulae");
                // Waits until both pages are written; help is expected before formulae.
                string[] pages = Program.WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 2 ? File.ReadAllLines(opened) : null);
                Assert.Equal(new[] { Path.Combine(Program.Folder, "kogaku-help.htm"), Path.Combine(Program.Folder, "data", "formulae.htm") }, pages);
                Assert.All(pages, page => Assert.True(File.Exists(page)));
            }
        }
        finally
        {
            // PATH is restored even when an assertion fails, since later tests run in the same
            // process.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
