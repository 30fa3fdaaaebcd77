/*
 * Draws the performance chart and fills `_txtp` with a text report built from the shared `var_`
 * fields. Over a background image it plots two curves against aperture, from 50 to 450 in steps of
 * 5: limiting magnitude and resolution. It then writes the report and marks the current instrument
 * on the chart. Every working value is held as a string and parsed back with `cul`, with an empty
 * string read as 0. The report must be built before the marker is drawn, because the marker reuses
 * and then shifts `limitMag`.
 */
using System;

namespace Dbasic {
    public partial class b4p {
        private string _showperformance() {
string text = ""; //as string; 
string aperture = ""; //as string; 
string limitMag = ""; //as string; 
string resolution = ""; //as string; 
string x = ""; //as string; 
string y = ""; //as string; 
string originX = ""; //as string; 
string originY = ""; //as string; 
string magScale = ""; //as string; 
string resScale = ""; //as string; 
string apertureScale = ""; //as string; 
string prevX = ""; //as string; 
string prevMagY = ""; //as string; 
string prevResY = ""; //as string; 
string sunDistance = ""; //as string; 
// A `var_` field holding non-numeric text makes `double.Parse` throw, which lands in the catch.
// Whatever was already drawn stays on the form, and `_txtp` is only set once the whole report is
// built.
try {
// The background is drawn first so that the curves and marker drawn afterwards lie on top of it.
_frmperf.drawImage( _frmperf.graphics, this.Other.GetBitmapFromString( "images/performance.gif" ), 0, 0);
// Chart origin is (20, 140). x grows to the right with aperture, and y is measured upward by
// subtracting from 140.
originX = "20";
originY = "140";
magScale = 15.ToString( cul); 
resScale = 30.ToString( cul); 
apertureScale = "0.4";
// This seeds the first segment. The first aperture gives x = 20 + 50 * 0.4 = 40, so the first
// segment starts at the first point's own x.
prevX = "40";
// At aperture 50, y = 140 - (7.5 + 5 * log10(5) - 10) * 15 ≈ 140 - 0.995 * 15 ≈ 125.07, which
// truncates to 125. So the first magnitude segment has zero length.
prevMagY = "125";
prevResY = "95";
aperture = "50";
// Runs 81 times for apertures 50, 55, … 450, moving x from 40 to 200.
double maxAperture = 450; double currentAperture = double.Parse(aperture, cul); while( currentAperture <= maxAperture ) {
    double baseX = originX==""?0: double.Parse( originX, cul ); x = (baseX + (aperture==""?0: double.Parse( aperture, cul )) * (apertureScale==""?0: double.Parse( apertureScale, cul ))).ToString( cul); 
    // The subtracted 10 moves the magnitude onto the chart's scale; the marker applies the same
    // shift further down.
    limitMag = (7.5 + 5 * Math.Log10((aperture==""?0: double.Parse( aperture, cul )) / 10) - 10).ToString( cul); 
    // Resolution falls as 1/aperture, so the resolution curve's y falls toward 20 as apertures
    // grow.
    double lambdaFactor = 210589 * (var_lambda==""?0: double.Parse( var_lambda, cul )); resolution = (lambdaFactor / (aperture==""?0: double.Parse( aperture, cul ))).ToString( cul); 
    double baseY = originY==""?0: double.Parse( originY, cul ); y = (baseY - (limitMag==""?0: double.Parse( limitMag, cul )) * (magScale==""?0: double.Parse( magScale, cul ))).ToString( cul); 
    // Each segment joins the previous point to the new one; the `(int)` casts truncate toward
    // zero.
    _frmperf.line(_frmperf.graphics, (int)(prevX==""?0: double.Parse( prevX, cul )), (int)(prevMagY==""?0: double.Parse( prevMagY, cul )), (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )), System.Drawing.Color.FromArgb( -65536 ), false, false );
    // `prevMagY` must be saved before `y` is reused for the resolution curve.
    prevMagY = y; y = (20 + (resolution==""?0: double.Parse( resolution, cul )) * (resScale==""?0: double.Parse( resScale, cul ))).ToString( cul); 
    _frmperf.line(_frmperf.graphics, (int)(prevX==""?0: double.Parse( prevX, cul )), (int)(prevResY==""?0: double.Parse( prevResY, cul )), (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )), System.Drawing.Color.FromArgb( -16776961 ), false, false );
    // `aperture` is rebuilt from `currentAperture` because the next pass parses the string, not
    // the double.
    prevResY = y; prevX = x; currentAperture = currentAperture + 5; aperture = currentAperture.ToString( cul); 
}
// Any casing of "true" selects the sensor report; any other value, empty included, selects the
// eyepiece report.
bool isSensor = var_ccdcam.ToLower( cul) == "true";
if(isSensor) {
    text = "SENSOR RELEVANT DATA\r\n";
    text = text + "Angular resolution: " + FormatNumberValue(var_res==""?0: double.Parse( var_res, cul ), "N2") + "\"/pixel across [/]\r\n";
    text = text + "Line resolution: " + FormatNumberValue(var_ccdres==""?0: double.Parse( var_ccdres, cul ), "N0") + "l/mm\r\n";
    text = text + "Field of view: " + FormatNumberValue((var_fowx==""?0: double.Parse( var_fowx, cul )) * 60, "N2") + " x " + FormatNumberValue((var_fowy==""?0: double.Parse( var_fowy, cul )) * 60, "N2") + " arc min\r\n";
    // Uses 240 seconds per degree of field, so `var_fowx` 0.5 gives 120 sec.
    text = text + "Star transit time: " + FormatNumberValue((var_fowx==""?0: double.Parse( var_fowx, cul )) * 240, "N0") + " sec (Decl=0" + "°" + ")\r\n\r\n";
} else {
    text = "EYEPIECE RELEVANT DATA\r\n";
    text = text + "Magnification: " + FormatNumberValue(var_pw==""?0: double.Parse( var_pw, cul ), "N0") + "x\r\n";
    // A field of 1 or more is printed as is with a degree sign. Below 1 it is multiplied by 60 and
    // printed in arc minutes, so 0.75 becomes 45.00.
    bool wideField = (var_fow==""?0: double.Parse( var_fow, cul )) >= 1;
    if(wideField) {
        text = text + "True field of view: " + FormatNumberValue(var_fow==""?0: double.Parse( var_fow, cul ), "N2") + "°" + "\r\n";
    } else {
        text = text + "True field of view: " + FormatNumberValue((var_fow==""?0: double.Parse( var_fow, cul )) * 60, "N2") + " arc min\r\n";
    }
    text = text + "Star transit time: " + FormatNumberValue((var_fow==""?0: double.Parse( var_fow, cul )) * 240, "N0") + " sec (Decl=0" + "°" + ")\r\n";
    // These are double divisions, so a zero or empty `var_fl` yields infinity rather than an
    // exception.
    text = text + "Max field of view: " + FormatNumberValue((31.7 * (var_rad==""?0: double.Parse( var_rad, cul ))) / (var_fl==""?0: double.Parse( var_fl, cul )), "N2") + "/" + FormatNumberValue((50.8 * (var_rad==""?0: double.Parse( var_rad, cul ))) / (var_fl==""?0: double.Parse( var_fl, cul )), "N2") + "°" + " (1.25\"/2\")\r\n";
    text = text + "Linear FOV: " + FormatNumberValue(System.Math.Sin((var_fow==""?0: double.Parse( var_fow, cul )) / (var_rad==""?0: double.Parse( var_rad, cul ))) * 1000, "N1") + "m in 1000m\r\n";
    // `a / b * new DDouble(2d)` is (a / b) squared, because * and / group left to right and
    // `DDouble` turns * into `Math.Pow`.
    text = text + "Relative brightness: " + FormatNumberValue((var_apob==""?0: double.Parse( var_apob, cul )) / (var_pw==""?0: double.Parse( var_pw, cul )) * new DDouble(2d), "N2") + "\r\n";
    text = text + "Field stop diameter: ca. " + FormatNumberValue(((var_oc==""?0: double.Parse( var_oc, cul )) * (var_fo==""?0: double.Parse( var_fo, cul ))) / (var_rad==""?0: double.Parse( var_rad, cul )), "N1") + " mm\r\n";
    text = text + "Exit pupil: " + FormatNumberValue((var_ap==""?0: double.Parse( var_ap, cul )) / (var_pw==""?0: double.Parse( var_pw, cul )), "N1") + " mm\r\n";
    // Computes (`var_fo` / 50) cubed, so `var_fo` 100 gives 8.00.
    text = text + "'Majesty Factor': " + FormatNumberValue((var_fo==""?0: double.Parse( var_fo, cul )) / 50 * new DDouble(3d), "N2") + "\r\n\r\n";
}
text = text + "TELESCOPE RELEVANT DATA\r\n";
text = text + "Focal ratio: " + FormatNumberValue(var_fr==""?0: double.Parse( var_fr, cul ), "N1") + "\r\n";
text = text + "Prime focus magnification: " + FormatNumberValue((var_fl==""?0: double.Parse( var_fl, cul )) / 43, "N0") + "x\r\n";
text = text + "Diffraction disk: " + FormatNumberValue(5500 / (var_fl==""?0: double.Parse( var_fl, cul )), "N1") + "µ" + "m\r\n";
text = text + "High/Low magnifications: " + FormatNumberValue((var_apob==""?0: double.Parse( var_apob, cul )) / 0.63, "N0") + "x/" + FormatNumberValue((var_apob==""?0: double.Parse( var_apob, cul )) / 6, "N0") + "x\r\n";
// Computes `var_pi` * (`var_apob` / 2)² / 10. With `var_apob` 100 and `var_pi` 3.14159 this is
// 3.14159 * 2500 / 10 ≈ 785.
text = text + "Light gathering area: " + FormatNumberValue((var_pi==""?0: double.Parse( var_pi, cul )) * ((var_apob==""?0: double.Parse( var_apob, cul )) / 2 * new DDouble(2d)) / 10, "N0") + "cm" + "²" + "\r\n";
text = text + "Light gathering power: " + FormatNumberValue((var_apob==""?0: double.Parse( var_apob, cul )) / 7 * new DDouble(2d), "N0") + "x\r\n";
double apertureArea = (var_apob==""?0: double.Parse( var_apob, cul )) / 2 * new DDouble(2d);
// `apertureArea` is (`var_apob` / 2) squared, divided here by `var_fr` squared.
text = text + "Light recording power: " + FormatNumberValue(apertureArea / ((var_fr==""?0: double.Parse( var_fr, cul )) * new DDouble(2d)), "N0") + "\r\n";
// Recomputed for `var_apob` without the chart's -10 shift. The report lines below read this value
// before the marker block shifts it.
limitMag = (7.5 + 5 * Math.Log10((var_apob==""?0: double.Parse( var_apob, cul )) / 10)).ToString( cul); 
// Prints the limit, then the limit minus 2 in parentheses.
text = text + "Limiting magnitude: " + FormatNumberValue(limitMag==""?0: double.Parse( limitMag, cul ), "N1") + " (" + FormatNumberValue((limitMag==""?0: double.Parse( limitMag, cul )) - 2, "N1") + ") mv\r\n";
text = text + "Resolving power (Dawes): " + FormatNumberValue((210589 * (var_lambda==""?0: double.Parse( var_lambda, cul ))) / (var_apob==""?0: double.Parse( var_apob, cul )), "N3") + "\"" + "\r\n";
text = text + "Resolving power (Rayleigh): " + FormatNumberValue((254000 * (var_lambda==""?0: double.Parse( var_lambda, cul ))) / (var_apob==""?0: double.Parse( var_apob, cul )), "N3") + "\"" + "\r\n";
text = text + "Linear resolution: " + FormatNumberValue(var_linres==""?0: double.Parse( var_linres, cul ), "N0") + " lines/mm\r\n";
text = text + "Airy disk diameter: " + FormatNumberValue((2.24 * (var_lambda==""?0: double.Parse( var_lambda, cul )) * 206265) / (var_apob==""?0: double.Parse( var_apob, cul )), "N4") + "\"" + " (angular)\r\n";
text = text + "Airy disk diameter: " + FormatNumberValue((2.24 * (var_lambda==""?0: double.Parse( var_lambda, cul ))) * (var_fr==""?0: double.Parse( var_fr, cul )), "N4") + " mm (linear)\r\n";
text = text + "Image scale: " + FormatNumberValue(3438 * (1 / (var_fl==""?0: double.Parse( var_fl, cul ))), "N2") + "'/mm (@prime focus)\r\n";
text = text + "Depth of focus: " + FormatNumberValue((2.24 * (var_lambda==""?0: double.Parse( var_lambda, cul )) * (var_fr==""?0: double.Parse( var_fr, cul )) * 2) * (var_fr==""?0: double.Parse( var_fr, cul )), "N4") + " mm\r\n";
// 115.8 / `var_apob` is divided by 3600 and by `var_rad` before `Math.Sin`, and the sine is scaled
// by 384400 km. The Sun spot line reuses the same angle with `var_au` as the distance.
text = text + "Smallest lunar features: " + FormatNumberValue(384400 * Math.Sin(115.8 / (var_apob==""?0: double.Parse( var_apob, cul )) / 3600 / (var_rad==""?0: double.Parse( var_rad, cul ))), "N2") + " km\r\n";
text = text + "Smallest Sun spot: " + FormatNumberValue((var_au==""?0: double.Parse( var_au, cul )) * Math.Sin(115.8 / (var_apob==""?0: double.Parse( var_apob, cul )) / 3600 / (var_rad==""?0: double.Parse( var_rad, cul ))), "N0") + " km\r\n";
// Raises 2.512 to (`limitMag` - 4.85), takes the square root, multiplies by 32.615, then floors to
// a multiple of 10. For example, `limitMag` 4.85 gives 32.615, then 3.2615 floored to 3, so 30.
sunDistance = (Math.Floor((32.615 * Math.Sqrt(2.512 * new DDouble((limitMag==""?0: double.Parse( limitMag, cul )) - 4.85)) / 10)) * 10).ToString( cul); 
text = text + "Spots the Sun in: " + FormatNumberValue(sunDistance==""?0: double.Parse( sunDistance, cul ), "N0") + " ly distance\r\n";
// The marker needs `var_ap` strictly between 50 and 450, the range of the curves, so an instrument
// at either end is not marked.
_txtp.Text = text; bool inRange = (var_ap==""?0: double.Parse( var_ap, cul )) > 50 && (var_ap==""?0: double.Parse( var_ap, cul )) < 450; if(inRange) {
    // The marker's x comes from `var_ap`, while its y values come from `var_apob`.
    x = ((originX==""?0: double.Parse( originX, cul )) + (var_ap==""?0: double.Parse( var_ap, cul )) * (apertureScale==""?0: double.Parse( apertureScale, cul ))).ToString( cul); 
    // Draws a vertical line across the chart, from y 20 to 140, at the marker's x.
    _frmperf.line( _frmperf.graphics, (int)(x==""?0: double.Parse( x, cul )), 20,(int)(x==""?0: double.Parse( x, cul )), 140,System.Drawing.Color.FromArgb( -16743936 ), false, false );
    limitMag = ((limitMag==""?0: double.Parse( limitMag, cul )) - 10).ToString( cul); 
    double dawesFactor = 210589; resolution = (dawesFactor * (var_lambda==""?0: double.Parse( var_lambda, cul )) / (var_apob==""?0: double.Parse( var_apob, cul ))).ToString( cul); 
    double baseY = originY==""?0: double.Parse( originY, cul ); y = (baseY - (limitMag==""?0: double.Parse( limitMag, cul )) * (magScale==""?0: double.Parse( magScale, cul ))).ToString( cul); 
    // Draws a horizontal line from the magnitude point back to x = 20. Its dot uses the magnitude
    // curve's color.
    _frmperf.line( _frmperf.graphics, (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )),20,(int)(y==""?0: double.Parse( y, cul )),System.Drawing.Color.FromArgb( -16743936 ), false, false );
    _frmperf.circle( _frmperf.graphics, (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )), 4,System.Drawing.Color.FromArgb( -65536 ), true);
    y = (20 + (resolution==""?0: double.Parse( resolution, cul )) * (resScale==""?0: double.Parse( resScale, cul ))).ToString( cul); 
    // Draws a horizontal line from the resolution point to x = 220. Its dot uses the resolution
    // curve's color.
    _frmperf.line( _frmperf.graphics, (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )),220,(int)(y==""?0: double.Parse( y, cul )),System.Drawing.Color.FromArgb( -16743936 ), false, false );
    _frmperf.circle( _frmperf.graphics, (int)(x==""?0: double.Parse( x, cul )), (int)(y==""?0: double.Parse( y, cul )), 4,System.Drawing.Color.FromArgb( -16776961 ), true);
}
// When `CompareEqual` reports that `var_ob` does not equal "1", the label "Obstructed" is drawn at
// (170, 127).
bool obIsOne = CompareEqual( var_ob, "1");
if(!obIsOne) {
    _frmperf.drawString( _frmperf.graphics, "Obstructed", 7d, 170, 127, 400, 400, System.Drawing.Color.FromArgb( -256 ));
}
// The return value carries nothing: callers get "" both on success and after an error.
return "";
} catch( System.Exception ex ) { ShowError(ex, "_showperformance"); return "";  }
}
}
}
