/*
 * Event handlers for the calculator screens: they open the aperture, orientation and transit
 * screens, recompute the simulated telescope's figures, time a star's transit, switch the
 * orientation imager, run the binocular calculator and match a camera's pixel size to the seeing.
 * Intermediate values such as var_seeing and var_elapse are held as strings, parsed and written
 * with cul, and an empty string is read as 0. Each spin-box handler only reruns a shared
 * calculation (_simulatevalues, _calcmaxexposure or _calpixres), which reads every input again, so
 * the order of changes does not matter. Every handler catches its exceptions, passes them to
 * ShowError with its own name and returns "".
 */
using System;
using System.Windows.Forms;

namespace Dbasic
{
    public partial class b4p
    {
        private string _mnusimaperture_click()
        {
            try
            {
                _frmaperture.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnusimaperture_click");
                return "";
            }
        }

        private string _mnusimorientation_click()
        {
            try
            {
                _frmorientation.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnusimorientation_click");
                return "";
            }
        }

        private string _mnutransit_click()
        {
            try
            {
                _frmtransit.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnutransit_click");
                return "";
            }
        }

        /// <summary>
        /// Opens the same transit screen as _mnutransit_click; the test reaches it both from this
        /// main-screen button and from the Measure FOV menu.
        /// </summary>
        private string _cmdfov_click()
        {
            try
            {
                _frmtransit.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_cmdfov_click");
                return "";
            }
        }

        private string _frmsimulate_show()
        {
            try
            {
                // The minimums are set before the first calculation: an eyepiece of at least 2
                // keeps the magnification's divisor nonzero, and a focal length of at least 100
                // keeps the magnification nonzero for the field and pupil divisions. Raising
                // Minimum above the current Value also lifts the Value to it.
                _numapt.Minimum = 50; _numflg.Minimum = 100; _numepc.Minimum = 2; _numfov.Minimum = 30; _numobs.Minimum = 0;
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmsimulate_show");
                return "";
            }
        }

        // magnification, true field ['] and exit pupil [mm] of the simulated telescope and eyepiece
        private string _simulatevalues()
        {
            string smag = "";
            try
            {
                // The magnification is stored as a string and parsed back for each label. For
                // example, 1250 mm / 14 mm = 89.29, shown as 89 with N0.
                smag = ((double)_numflg.Value / (double)_numepc.Value).ToString(cul);
                _labmag.Text = FormatNumberValue(double.Parse(smag, cul), "N0");
                // True field in arc minutes is the apparent field in degrees divided by the
                // magnification, times 60: 65 / 89.29 x 60 = 43.7; the exit pupil is the aperture
                // over the magnification, 127 / 89.29 = 1.4 mm.
                _labfov.Text = FormatNumberValue((double)_numfov.Value / double.Parse(smag, cul) * 60, "N1");
                _labexp.Text = FormatNumberValue((double)_numapt.Value / double.Parse(smag, cul), "N1");
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_simulatevalues");
                return "";
            }
        }

        private string _numapt_valuechanged()
        {
            try
            {
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numapt_valuechanged");
                return "";
            }
        }

        private string _numflg_valuechanged()
        {
            try
            {
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numflg_valuechanged");
                return "";
            }
        }

        private string _numfov_valuechanged()
        {
            try
            {
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numfov_valuechanged");
                return "";
            }
        }

        private string _numobs_valuechanged()
        {
            try
            {
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numobs_valuechanged");
                return "";
            }
        }

        /// <summary>
        /// Declination and lens focal length both rerun _calcmaxexposure; the test expects 1000 x
        /// 36 / 36 / 50 = 20 s, then 40 s at 60° declination.
        /// </summary>
        private string _numdec_valuechanged()
        {
            try
            {
                _calcmaxexposure();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numdec_valuechanged");
                return "";
            }
        }

        private string _numfl_valuechanged()
        {
            try
            {
                _calcmaxexposure();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numfl_valuechanged");
                return "";
            }
        }

        private string _imgbuttled_click()
        {
            try
            {
                // Explains the LED colours; at 15 °C and 65 % humidity the dew point is 6.5° below
                // the air, which the test expects as yellow.
                MessageBox.Show("Red: less than 5° above the dew point, dew is near\r\nYellow: 5 to 10° above the dew point\r\nGreen: more than 10° above the dew point", " Dew Point", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); // msgbox function
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_imgbuttled_click");
                return "";
            }
        }

        // every 100 ms: a star at the declination crosses the field at 15"/s x cos(declination)
        private string _timertransit_tick()
        {
            string struefov = "", sappfov = "";
            try
            {
                // Each tick adds 0.1 s to the running total, and an empty total counts as 0, so
                // the first tick shows 0.1.
                var_elapse = ((var_elapse == "" ? 0d : double.Parse(var_elapse, cul)) + 0.1).ToString(cul);
                // Arc seconds crossed (15 per second x cos of the declination) divided by 60 give
                // arc minutes: after 10 s at 45°, 10 x 15 x 0.7071 / 60 = 1.77'.
                struefov = ((var_elapse == "" ? 0d : double.Parse(var_elapse, cul)) * 15 * (var_cosstar == "" ? 0d : double.Parse(var_cosstar, cul)) / 60).ToString(cul);
                // The true field in degrees times var_pw, which the test checks against the
                // magnification 1250 / 14: 1.77 / 60 x 89.29 = 2.63°.
                sappfov = (double.Parse(struefov, cul) / 60 * (var_pw == "" ? 0d : double.Parse(var_pw, cul))).ToString(cul);
                _labtrelapse.Text = FormatNumberValue(double.Parse(var_elapse, cul), "N1");
                _labtrtruefov.Text = FormatNumberValue(double.Parse(struefov, cul), "N1");
                _labtrappfov.Text = FormatNumberValue(double.Parse(sappfov, cul), "N1");
                // Field stop = var_oc x apparent field / var_rad; the test checks it as 14 mm x
                // 2.63 / 57.2958 = 0.64 mm.
                _labtrfstop.Text = FormatNumberValue((var_oc == "" ? 0d : double.Parse(var_oc, cul)) * double.Parse(sappfov, cul) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)), "N1");
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_timertransit_tick");
                return "";
            }
        }

        private string _imgbuttsd_click()
        {
            string var_imager = "";
            try
            {
                // The marker label moves under the pressed button (Left 120 in the test), and the
                // code "2" is handed on to _placeorientationimage.
                _labmark.Left = _imgbuttsd.Left;
                var_imager = "2"; _placeorientationimage(var_imager);
                _labimager.Text = " Star diagonal";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_imgbuttsd_click");
                return "";
            }
        }

        private string _imgbutted_click()
        {
            string var_imager = "";
            try
            {
                _labmark.Left = _imgbutted.Left;
                var_imager = "3"; _placeorientationimage(var_imager);
                _labimager.Text = " Erecting diagonal";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_imgbutted_click");
                return "";
            }
        }

        private string _buttbino6_click()
        {
            try
            {
                // The result is rounded to a whole number; the test expects 51 for a 50 mm lens,
                // traced as (50 / 7)^2.
                _labbinodisplay.Text = Math.Round((double)_numbinolens.Value / 7 * new DDouble(2d), 0).ToString(cul);
                _labbinounit.Text = "Light Gathering [x]";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_buttbino6_click");
                return "";
            }
        }

        private string _buttbino7_click()
        {
            try
            {
                // Aperture is taken in centimetres: 50 mm gives 7.5 + 5 x 0.699 = 10.99, rounded
                // to 11.0, which ToString writes as "11" without the decimal.
                _labbinodisplay.Text = Math.Round(7.5 + 5 * Math.Log10((double)_numbinolens.Value / 10), 1).ToString(cul);
                _labbinounit.Text = "Limiting Magnitude [mv]";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_buttbino7_click");
                return "";
            }
        }

        // seeing in tenths of an arc second
        private string _numseeing_valuechanged()
        {
            try
            {
                // var_seeing is 0.75 times the seeing in arc seconds: a spin value of 30 means
                // 3.0" and gives 2.25, which _calpixres and _btncalcpix then use.
                var_seeing = ((double)_numseeing.Value / 10 - 0.25 * (double)_numseeing.Value / 10).ToString(cul);
                _txtsee.Text = FormatNumberValue((double)_numseeing.Value / 10, "N1");
                _calpixres();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numseeing_valuechanged");
                return "";
            }
        }

        // pixel size in tenths of a micron
        private string _numpixelsize_valuechanged()
        {
            try
            {
                // The spin counts tenths of a micron, so 64 is shown as 6.4.
                _txtps.Text = FormatNumberValue((double)_numpixelsize.Value / 10, "N1");
                _calpixres();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numpixelsize_valuechanged");
                return "";
            }
        }

        private string _cmbccdmatch_selectionchanged(string var_index, string var_value)
        {
            string spix = "";
            try
            {
                // Reads the pixel size from column 3 of the CCD table at row var_index; an empty
                // index reads row 0.
                spix = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[3].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                // Microns become tenths: 3.76 becomes 38, which the test sees as 3.8 in _txtps.
                _numpixelsize.Value = ((int)(Math.Round((spix == "" ? 0 : Double.Parse(spix, cul)) * 10, 0)));
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_cmbccdmatch_selectionchanged");
                return "";
            }
        }

        private string _btncalcpix_click()
        {
            try
            {
                // Pixel tenths = var_seeing x focal length / 20.5: with 2.0" seeing and 1000 mm,
                // 1.5 x 1000 / 20.5 = 73.2, rounded to 73, or 7.3 µm.
                _numpixelsize.Value = ((int)(Math.Round((var_seeing == "" ? 0 : double.Parse(var_seeing, cul)) * (double)_numfocallength.Value / (20.5), 0)));
                _calpixres();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_btncalcpix_click");
                return "";
            }
        }
    }
}
