/*
 * xUnit tests that drive the program through its screens. They open a screen by menu, set spin
 * values, click buttons or choose list entries, then read the label texts and compare them with
 * worked figures. Helpers parse a label as a number, count pixels drawn near a colour, read the
 * dew LED's colour and find the CCD rectangle's edge. Each test disposes its Program through
 * using.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

public class CalculatorTests
{
    /// <summary>
    /// Parses with the invariant culture, so a label such as "43.7" is read with a dot whatever the
    /// machine's culture.
    /// </summary>
    private static double Number(Program kogaku, string screen, string name)
    {
        return double.Parse(kogaku.Text(screen, name), System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void TelescopePerformanceFollowsEveryChange()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Telescope Performance");
            // 127 mm, 1250 mm, 14 mm, 65 degrees: 89.3x, 65 / 89.3 x 60 = 43.7', 127 / 89.3 = 1.4 mm
            Assert.Equal("89", kogaku.Text("_frmsimulate", "_labmag"));
            Assert.Equal("43.7", kogaku.Text("_frmsimulate", "_labfov"));
            Assert.Equal("1.4", kogaku.Text("_frmsimulate", "_labexp"));
            // With a 25 mm eyepiece, 1250 / 25 = 50x, 65 / 50 x 60 = 78.0' and 150 / 50 = 3.0 mm.
            // Both inputs change before the asserts because each change recomputes all three
            // labels.
            kogaku.SetNumber("_frmsimulate", "_numepc", 25);
            kogaku.SetNumber("_frmsimulate", "_numapt", 150);
            Assert.Equal("50", kogaku.Text("_frmsimulate", "_labmag"));
            Assert.Equal("78.0", kogaku.Text("_frmsimulate", "_labfov"));
            Assert.Equal("3.0", kogaku.Text("_frmsimulate", "_labexp"));
        }
    }

    // pixels of the colour, or near it, that the control draws inside its border
    private static int Drawn(Program kogaku, string screen, string name, Color color, int border)
    {
        Control control = kogaku.Get<Control>(screen, name);
        // Renders the control into a bitmap on the UI thread and counts pixels whose summed R, G
        // and B distance from the colour is below 96. For example, (30, 20, 10) against black is
        // 60 and counts. The border margin leaves the control's frame out of the count.
        return kogaku.Ui(() =>
        {
            using (Bitmap drawn = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(drawn, new Rectangle(Point.Empty, control.Size));
                int count = 0;
                for (int x = border; x < drawn.Width - border; x++)
                    for (int y = border; y < drawn.Height - border; y++)
                    {
                        Color pixel = drawn.GetPixel(x, y);
                        if (Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 96) count++;
                    }
                return count;
            }
        });
    }

    [Fact]
    public void TextTallerThanItsControlIsDrawnClipped()
    {
        using (Program kogaku = new Program())
        {
            // At least one near-black pixel inside a 4 px margin shows that the caption is drawn
            // even though its font is taller than the button.
            Assert.True(Drawn(kogaku, "_frmmain", "_cmdsco", Color.Black, 4) > 0, "the < caption");   // 9 pt in 20 x 22
            kogaku.Menu("_frmmain", "Data", "Telescope Performance");
            Assert.True(Drawn(kogaku, "_frmsimulate", "_labmag", Color.Lime, 0) > 0, "the magnification");   // 20 pt in 30
        }
    }

    [Fact]
    public void LimitingMagnitude()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Limiting Magnitude");
            kogaku.SetNumber("_frmreallimmag", "_numrealap", 200);
            // 7.5 + 5 log(20); 4 + 2.512 log((200 / 6)^2 x 0.95 x (1 - 0.3^2))
            Assert.Equal("14.01", kogaku.Text("_frmreallimmag", "_labtheoretic").Trim());
            // Traced: (200 / 6)^2 = 1111.1, x 0.95 x 0.91 = 960.6, log 2.983, x 2.512 = 7.49, plus
            // 4 gives 11.49. Trim drops the labels' padding.
            Assert.Equal("11.49", kogaku.Text("_frmreallimmag", "_labrealistic").Trim());
        }
    }

    [Fact]
    public void ApertureShowsTheChosenAperturesPerformance()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Aperture");
            kogaku.Choose("_frmaperture", "_cmbaperture", 5);
            // The report fits a 200 mm aperture: π x 10² = 314 cm², (200 / 7)^2 = 816x and 7.5 + 5
            // log 20 = 14.0 mv.
            Assert.Equal("\r\n THEORETICAL PERFORMANCE:\r\n Maximum magnification: 317x\r\n Light gathering area: 314 cm²\r\n"
                + " Light gathering power: 816x\r\n Limiting magnitude: 14.0 mv\r\n Resolution power: 0.58\"\r\n", kogaku.Text("_frmaperture", "_labap"));
        }
    }

    [Fact]
    public void MeasureFovTimesAStarAcrossTheField()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Click("_frmmain", "_cmdfov");
            // The doubled && is how a Windows Forms label writes a single ampersand.
            Assert.Equal("Selected Scope && Eyepiece:\r\nScope focal length: 1,250mm (1.00x)\r\nEyepiece focal length: 14mm\r\nMagnification: 89x\r\n", kogaku.Text("_frmtransit", "_labtr"));
            kogaku.SetNumber("_frmtransit", "_numtransit", 45);
            // Starting the timer locks the declination spin. The sleep lets about 15 ticks run,
            // and the lower bound of 0.5 s allows for a slow timer. An unchanged reading 0.5 s
            // after stop shows the timer has halted.
            kogaku.Click("_frmtransit", "_cmdtransitstart");
            Assert.False(kogaku.Get<NumericUpDown>("_frmtransit", "_numtransit").Enabled);
            Thread.Sleep(1500);
            kogaku.Click("_frmtransit", "_cmdtransitstop");
            double elapsed = Number(kogaku, "_frmtransit", "_labtrelapse");
            Assert.True(elapsed >= 0.5, "elapsed " + elapsed);
            Thread.Sleep(500);
            Assert.Equal(elapsed, Number(kogaku, "_frmtransit", "_labtrelapse"));
            // 15"/s x cos 45 degrees; apparent = true x 89.3 magnifications; stop = 14 mm x apparent / 57.3
            double trueFov = elapsed * 15 * Math.Cos(Math.PI / 4) / 60;
            // The precision of 1 compares to one decimal place, matching the N1 labels.
            Assert.Equal(trueFov, Number(kogaku, "_frmtransit", "_labtrtruefov"), 1);
            Assert.Equal(trueFov / 60 * 1250 / 14, Number(kogaku, "_frmtransit", "_labtrappfov"), 1);
            Assert.Equal(trueFov / 60 * 1250 / 14 * 14 / 57.2958, Number(kogaku, "_frmtransit", "_labtrfstop"), 1);
            Assert.True(kogaku.Get<NumericUpDown>("_frmtransit", "_numtransit").Enabled);
            // Closing the screen and reopening it from the menu must rebuild the same summary.
            kogaku.Close(kogaku.Screen("_frmtransit"));
            kogaku.Menu("_frmmain", "Data", "Measure FOV");
            Assert.EndsWith("Magnification: 89x\r\n", kogaku.Text("_frmtransit", "_labtr"));
        }
    }

    [Fact]
    public void ImageOrientationOfEachImager()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Image Orientation");
            // Before any button is pressed the screen starts with the camera imager.
            Assert.Equal(" Camera on focal plane", kogaku.Text("_frmorientation", "_labimager"));
            kogaku.Click("_frmorientation", "_imgbuttsd");
            Assert.Equal(" Star diagonal", kogaku.Text("_frmorientation", "_labimager"));
            Assert.Equal(120, kogaku.Get<Label>("_frmorientation", "_labmark").Left);
            kogaku.Click("_frmorientation", "_imgbutted");
            Assert.Equal(" Erecting diagonal", kogaku.Text("_frmorientation", "_labimager"));
            kogaku.Click("_frmorientation", "_imgbuttep");
            Assert.Equal(" Eyepiece only", kogaku.Text("_frmorientation", "_labimager"));
            // After the choice at index 2, only the eyepiece button stays visible.
            kogaku.Choose("_frmorientation", "_cmbteltype", 2);
            Assert.False(kogaku.Get<Control>("_frmorientation", "_imgbuttsd").Visible);
            Assert.False(kogaku.Get<Control>("_frmorientation", "_imgbutted").Visible);
            Assert.True(kogaku.Get<Control>("_frmorientation", "_imgbuttep").Visible);
        }
    }

    private static int Led(Program kogaku)
    {
        CEnhancedImageButton led = kogaku.Get<CEnhancedImageButton>("_frmbasics", "_imgbuttled");
        // Reads pixel (8, 8) of the LED's bitmap on the UI thread as ARGB, so it compares exactly
        // with a named colour.
        return kogaku.Ui(() => led.MyBitmap.GetPixel(8, 8).ToArgb());
    }

    [Fact]
    public void DewPointInCelsiusOrFahrenheitAndItsLed()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Various");
            // 15 C and 65 %: 8.5 C, 6.5 degrees below the air
            Assert.Equal("8.5", kogaku.Text("_frmbasics", "_labbasdew"));
            Assert.Equal(Color.Yellow.ToArgb(), Led(kogaku));
            kogaku.SetNumber("_frmbasics", "_numrh", 100);
            // At 100 % the dew point equals the air temperature, 0° below it, so the LED turns
            // red. At 45 % it is 3.2, 11.8° below, and the LED turns lime.
            Assert.Equal("15.0", kogaku.Text("_frmbasics", "_labbasdew"));
            Assert.Equal(Color.Red.ToArgb(), Led(kogaku));
            kogaku.SetNumber("_frmbasics", "_numrh", 45);
            Assert.Equal("3.2", kogaku.Text("_frmbasics", "_labbasdew"));
            Assert.Equal(Color.Lime.ToArgb(), Led(kogaku));

            kogaku.SetNumber("_frmbasics", "_numrh", 65);
            // Switching to Fahrenheit converts the spin and the result: 15 °C = 59 °F and 8.5 °C =
            // 47.3 °F. Switching back restores 15.
            kogaku.ClickMouse("_frmbasics", "_chkfht");
            Assert.Equal("T[°F]", kogaku.Text("_frmbasics", "_label50"));
            Assert.Equal("59", kogaku.Text("_frmbasics", "_numtemp"));
            Assert.Equal("47.3", kogaku.Text("_frmbasics", "_labbasdew"));
            kogaku.ClickMouse("_frmbasics", "_chkfht");
            Assert.Equal("T[°C]", kogaku.Text("_frmbasics", "_label50"));
            Assert.Equal("15", kogaku.Text("_frmbasics", "_numtemp"));
        }
    }

    [Fact]
    public void MaximumExposureFromLensAndDeclination()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Various");
            Assert.Equal("36", kogaku.Text("_frmbasics", "_labbasexp"));   // 1000 x 36 / 36 / 28 mm
            kogaku.SetNumber("_frmbasics", "_numfl", 50);
            // 1000 x 36 / 36 / 50 mm = 20 s.
            Assert.Equal("20", kogaku.Text("_frmbasics", "_labbasexp"));
            kogaku.SetNumber("_frmbasics", "_numdec", 60);
            Assert.Equal("40", kogaku.Text("_frmbasics", "_labbasexp"));   // / cos 60
        }
    }

    [Fact]
    public void BinocularsReportAndCalculator()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Binoculars");
            kogaku.Choose("_frmbino", "_cmbbino", 2);
            // The 10x42 figures trace as 42 / 10 = 4.2 mm exit pupil, 4.2² = 17.6 brightness, √(10
            // x 42) = 20.5 twilight factor and (42 / 7)^2 = 36x light gathering.
            Assert.Equal("Objective: 42mm\r\nMagnification: 10x\r\nExit pupil: 4.2mm\r\nEye relief: 16mm\r\nRelative brightness: 17.6\r\n"
                + "True FOV: 6.5°\r\nApparent FOV: 65.0°\r\nLinear FOV: 113m/1000m\r\nTwilight factor: 20.5\r\nLimiting magnitude: 10.6mv\r\n"
                + "Light gathering ability: 36x\r\nResolving limit: 2.8\"\r\nNear focus: 2.5m\r\nWeight: 1110gr\r\n\r\n", kogaku.Text("_frmbino", "_txtb"));
            kogaku.Choose("_frmbino", "_cmbbino", 4);
            // The entry at index 4 has no near-focus line, so the report leaves it out.
            Assert.DoesNotContain("Near focus", kogaku.Text("_frmbino", "_txtb"));
            // The Text menu moves the text box to Top 20, and a second call returns it.
            kogaku.Menu("_frmbino", "Text");
            Assert.Equal(20, kogaku.Get<TextBox>("_frmbino", "_txtb").Top);
            kogaku.Menu("_frmbino", "Text");

            kogaku.Menu("_frmbino", "Calculator");
            // The Calculator menu brings the calculator panel to Left 0.
            Assert.Equal(0, kogaku.Get<Panel>("_frmbino", "_panbino").Left);
            kogaku.Click("_frmbino", "_buttbino6");   // (50 / 7)^2
            Assert.Equal("51", kogaku.Text("_frmbino", "_labbinodisplay"));
            Assert.Equal("Light Gathering [x]", kogaku.Text("_frmbino", "_labbinounit"));
            kogaku.Click("_frmbino", "_buttbino7");   // 7.5 + 5 log(5)
            Assert.Equal("11", kogaku.Text("_frmbino", "_labbinodisplay"));
            kogaku.SetNumber("_frmbino", "_numbinolens", 80);
            kogaku.Click("_frmbino", "_buttbino7");
            Assert.Equal("12", kogaku.Text("_frmbino", "_labbinodisplay"));   // 7.5 + 5 log(8) = 12.02
            kogaku.Click("_frmbino", "_buttbino1");
            // 80 / 7 = 11.43, shown with one decimal.
            Assert.Equal("11.4", kogaku.Text("_frmbino", "_labbinodisplay"));   // 80 / 7
        }
    }

    [Fact]
    public void CcdMatching()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "CCD Matching");
            // Sony ICX285AL: 6.45 um, 64 tenths; 20.5 x 64 / 1000 mm = 1.31" against 0.75 x 3.0" seeing
            Assert.Equal("3.0", kogaku.Text("_frmccdmatch", "_txtsee"));
            Assert.Equal("6.4", kogaku.Text("_frmccdmatch", "_txtps"));
            Assert.Equal("Pixel resolution: 1.31\"", kogaku.Text("_frmccdmatch", "_label69"));
            kogaku.Click("_frmccdmatch", "_btncalcfl");   // 64 x 20.5 / 2.25 = 583 mm
            Assert.Equal("583", kogaku.Text("_frmccdmatch", "_numfocallength"));
            Assert.Equal("Pixel resolution: 2.25\"", kogaku.Text("_frmccdmatch", "_label69"));

            kogaku.SetNumber("_frmccdmatch", "_numseeing", 20);
            Assert.Equal("2.0", kogaku.Text("_frmccdmatch", "_txtsee"));
            kogaku.SetNumber("_frmccdmatch", "_numfocallength", 1000);
            kogaku.Click("_frmccdmatch", "_btncalcpix");   // 1.5 x 1000 / 20.5 = 73 tenths
            Assert.Equal("7.3", kogaku.Text("_frmccdmatch", "_txtps"));
            // 20.5 x 73 / 1000 = 1.4965, shown as 1.50.
            Assert.Equal("Pixel resolution: 1.50\"", kogaku.Text("_frmccdmatch", "_label69"));

            kogaku.Choose("_frmccdmatch", "_cmbccdmatch", 3);   // Sony IMX571: 3.76 um
            Assert.Equal("3.8", kogaku.Text("_frmccdmatch", "_txtps"));
        }
    }

    // the CCD rectangle's left edge on row 124: half its width is the sensor's field / 2 x 240 / the FOV band
    private static int LeftEdge(Program kogaku)
    {
        Bitmap view = kogaku.Drawing("_frmccdobjective");
        // Scans row 124 across the 240 px view and needs an exact ARGB match, so blended edge
        // pixels are skipped. It returns -1 when no red pixel is found.
        for (int x = 0; x < 240; x++) if (view.GetPixel(x, 124).ToArgb() == Color.Red.ToArgb()) return x;
        return -1;
    }

    [Fact]
    public void ObjectiveLensFieldInItsBand()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Menu("_frmmain", "Data", "Objective Lens");
            Assert.Equal("28", kogaku.Text("_frmccdobjective", "_numobjfl"));
            Assert.Equal(13, LeftEdge(kogaku));    // 17.8 degrees in the 20 degree band: 120 - 106.7
            kogaku.Choose("_frmccdobjective", "_cmbcamlens", 6);
            Assert.Equal(58, LeftEdge(kogaku));    // 200 mm, 2.57 degrees in the 5 degree band: 120 - 61.7
            kogaku.Choose("_frmccdobjective", "_cmbcamlens", 9);
            Assert.Equal(37, LeftEdge(kogaku));    // 500 mm, 1.03 degrees in the 1.5 degree band: 120 - 82.3

            // Picks the sensor at index 1 and opens its facts screen from the Sensor menu; the
            // header names the chosen sensor.
            kogaku.Choose("_frmccdobjective", "_cmbccdobj", 1);
            kogaku.Menu("_frmccdobjective", "Sensor");
            Assert.Equal("  Data - Kodak KAF-8300", kogaku.Text("_frmccdfacts", "_labccdcam"));
        }
    }
}
