/*
 * Checks the performance screen that the main screen's Calculate button opens: its text report and
 * its field-of-view graph. Each test starts from the default settings (1250 mm focal length, 125
 * mm aperture, 14 mm eyepiece of 65°) unless it changes them. The graph is read pixel by pixel
 * from the screen's back layer.
 */
using System;
using System.Drawing;
using Xunit;

public class PerformanceTests
{
    [Fact]
    public void TheEyepieceReportWithABarlow()
    {
        using (Program kogaku = new Program())
        {
            // At 2500 mm the expected figures follow: 2500 / 14 = 178.6 rounds to 179x, 65° /
            // 178.6 = 0.364° = 21.84 arc min, 125 / 178.6 = 0.7 mm and 2500 / 125 = 20.0.
            kogaku.Choose("_frmmain", "_cmbred", 3);   // 2.00: 2500 mm
            kogaku.Click("_frmmain", "_btncalc");
            string report = kogaku.Text("_frmperf", "_txtp");
            Assert.StartsWith("EYEPIECE RELEVANT DATA\r\nMagnification: 179x\r\nTrue field of view: 21.84 arc min\r\n", report);
            Assert.Contains("Exit pupil: 0.7 mm\r\n", report);
            Assert.Contains("Field stop diameter: ca. 15.9 mm\r\n", report);
            Assert.Contains("TELESCOPE RELEVANT DATA\r\nFocal ratio: 20.0\r\n", report);
            Assert.Contains("Limiting magnitude: 13.0 (11.0) mv\r\n", report);
        }
    }

    [Fact]
    public void TheTrueFieldIsInDegreesFromOneDegree()
    {
        using (Program kogaku = new Program())
        {
            // 32 mm gives 1250 / 32 = 39.1x and 50° / 39.1 = 1.28°, at least one degree, so the
            // field is expected in degrees rather than arc minutes.
            kogaku.SetText("_frmmain", "_txtoc", "32");
            kogaku.SetText("_frmmain", "_txtfov", "50");
            kogaku.Click("_frmmain", "_btncalc");
            Assert.Contains("True field of view: 1.28°\r\n", kogaku.Text("_frmperf", "_txtp"));
        }
    }

    [Fact]
    public void TheSensorReportAndItsFieldOnM42()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Choose("_frmmain", "_cmbcam", 2);   // Kodak KAF-8300, 17.96 x 13.52 mm, 5.4 um
            kogaku.Click("_frmmain", "_btncalc");
            string report = kogaku.Text("_frmperf", "_txtp");
            // 17.96 and 13.52 mm over 1250 mm give 0.823° by 0.620°, that is 49.39 by 37.18 arc
            // min, and 49.39 arc min at 15″ a second takes 198 s.
            Assert.StartsWith("SENSOR RELEVANT DATA\r\nAngular resolution: 1.26\"/pixel across [/]\r\nLine resolution: 93l/mm\r\n"
                + "Field of view: 49.39 x 37.18 arc min\r\nStar transit time: 198 sec", report);
            Assert.Contains("Focal ratio: 10.0\r\n", report);

            kogaku.Menu("_frmperf", "FOV", "M42");
            // 0.823 x 0.620 degrees at 80 px a degree, centred on (119, 85)
            Bitmap view = kogaku.Drawing("_frmperf");
            // The left edge lies at 119 − 65.8 / 2 ≈ 86 and the top edge at 85 − 49.6 / 2 ≈ 60, so
            // both pixels are on the outline.
            Assert.Equal(Color.Red.ToArgb(), view.GetPixel(86, 85).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), view.GetPixel(119, 60).ToArgb());
        }
    }

    [Fact]
    public void TheFieldCircleTheTextAndBackToTheGraph()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Click("_frmmain", "_btncalc");
            // Performance stays disabled until an FOV object has been chosen.
            Assert.False(kogaku.MenuItem("_frmperf", "Performance").Enabled);
            foreach (string sky in new[] { "M31", "M42", "M45", "Moon", "Sun" })
            {
                kogaku.Menu("_frmperf", "FOV", sky);
                // 65 / 89.3 = 0.728 degrees: a circle of radius 29 px round (119, 85)
                Bitmap view = kogaku.Drawing("_frmperf");
                // With an eyepiece the circle is the same for each object: 119 + 29 = 148 lies on
                // it, while the centre stays black.
                Assert.Equal(Color.Red.ToArgb(), view.GetPixel(148, 85).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), view.GetPixel(119, 85).ToArgb());
                Assert.True(kogaku.MenuItem("_frmperf", "Performance").Enabled);
            }

            kogaku.Menu("_frmperf", "Text");
            Assert.Equal(0, kogaku.Get<System.Windows.Forms.TextBox>("_frmperf", "_txtp").Top);
            // Performance puts the report back at 170, clears the graph to white and disables
            // itself again.
            kogaku.Menu("_frmperf", "Performance");
            Assert.Equal(170, kogaku.Get<System.Windows.Forms.TextBox>("_frmperf", "_txtp").Top);
            Assert.Equal(Color.White.ToArgb(), kogaku.Drawing("_frmperf").GetPixel(148, 85).ToArgb());
            Assert.False(kogaku.MenuItem("_frmperf", "Performance").Enabled);
        }
    }

    [Fact]
    public void ANumberFieldDropsWhatIsNotADigit()
    {
        using (Program kogaku = new Program())
        {
            kogaku.SetText("_frmmain", "_txtap", "");
            // The field is emptied first, so the result is just what the typed characters leave:
            // digits only.
            kogaku.Type("_frmmain", "_txtap", "2x0a0");
            Assert.Equal("200", kogaku.Text("_frmmain", "_txtap"));
            kogaku.SetText("_frmmain", "_txtobs", "");
            kogaku.Type("_frmmain", "_txtobs", "q3b3");
            Assert.Equal("33", kogaku.Text("_frmmain", "_txtobs"));
        }
    }
}
