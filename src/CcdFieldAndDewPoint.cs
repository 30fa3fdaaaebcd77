/*
 * Computes and draws optical-planning results for several WinForms screens of the partial class
 * b4p: CCD pixel-resolution matching against seeing, CCD field of view over a star chart,
 * binocular figures and dew point. It also fills lists, sets table row filters and handles a few
 * menu actions. Each handler wraps its work in try/catch, reports any exception through ShowError
 * with its own name, and returns an empty string on every path. Numeric intermediates are kept as
 * strings formatted with culture cul and parsed back, with an empty string read as 0. Shared
 * fields carry state between handlers: var_seeing set in _frmccdmatch_show is read by _calpixres,
 * and the CCD combo boxes filled from _tblccd supply the row index read by _calculateccdfield.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// Compares the registry "Owner" value under var_regkey with var_honyaku. On a match the
        /// register menu is disabled; otherwise _timerreg is started.
        /// </summary>
        private string _registration()
        {
            try
            {
                if (CompareEqual(this.Other.GetStringFromObject(_reg.GetValue(var_regkey, "Owner")), var_honyaku))
                {
                    // bool.Parse of the lowercased literal just yields false; the matching line
                    // below yields true.
                    _mnuregister.Enabled = bool.Parse("false".ToLower(cul));
                    return "";
                }
                _timerreg.Enabled = bool.Parse("true".ToLower(cul));
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_registration");
                return "";
            }
        }

        /// <summary>
        /// Computes pixel resolution from _numpixelsize and _numfocallength, compares it with
        /// var_seeing, colours the match LED and redraws the match diagram. Example: pixel size 9
        /// and focal length 1000 give 20.5*9/1000 = 0.1845, shown as 0.18.
        /// </summary>
        private string _calpixres()
        {
            string shalfpixel = "";
            string spixres = "", sdelta = "";
            try
            {
                spixres = (20.5 * (double)_numpixelsize.Value / (double)_numfocallength.Value).ToString(cul);
                // Delta is the absolute gap between var_seeing and the pixel resolution.
                // var_seeing must already hold a value, for example from _frmccdmatch_show; an
                // empty string counts as 0, so the delta then equals the resolution.
                sdelta = Math.Abs((var_seeing == "" ? 0 : Double.Parse(var_seeing, cul))
            - (spixres == "" ? 0 : Double.Parse(spixres, cul))).ToString(cul);
                _label69.Text = "Pixel resolution: " + FormatNumberValue(spixres == "" ? 0 : Double.Parse(spixres, cul), "N2") + "\"";
                // The three bands do not overlap: delta up to 0.25 gives green, above 0.25 up to
                // 0.5 yellow, and above 0.5 red, so exactly one LED image is set. With seeing 1.5
                // and resolution 0.18, a delta of 1.32 gives red.
                if ((sdelta == "" ? 0 : Double.Parse(sdelta, cul)) <= 0.25) {
                    _imgbuttmatch.MyBitmap = this.Other.GetBitmapFromString("images\\ledgreen.gif");
                }
                if ((sdelta == "" ? 0 : Double.Parse(sdelta, cul)) > 0.25 && (sdelta == "" ? 0 : Double.Parse(sdelta, cul)) <= 0.5) {
                    _imgbuttmatch.MyBitmap = this.Other.GetBitmapFromString("images\\ledyellow.gif");
                }
                if ((sdelta == "" ? 0 : Double.Parse(sdelta, cul)) > 0.5) {
                    _imgbuttmatch.MyBitmap = this.Other.GetBitmapFromString("images\\ledred.gif");
                }
                // Half the marker length in pixels is five times the resolution, e.g. 0.1845 gives
                // about 0.92.
                shalfpixel = ((spixres == "" ? 0 : Double.Parse(spixres, cul)) * 5).ToString(cul);
                // The background is drawn first so the circle and line below land on a fresh image
                // rather than on the previous diagram.
                _frmccdmatch.drawImage(_frmccdmatch.graphics, this.Other.GetBitmapFromString("images/matchback.jpg"), 0, 130, 240, 250);
                // The circle radius is the raw seeing control value halved (value / 20 * 10), so
                // 20 gives 10. It is centred at (117,191), the same centre the line below uses.
                _frmccdmatch.circle(_frmccdmatch.graphics, 117, 191, (int)((double)_numseeing.Value / 20 * 10), Color.FromArgb(-10496), true);
                // The line runs diagonally through (117,191), from minus to plus the half length
                // on both axes. The int casts truncate, so a half length under 1 collapses it to a
                // point.
                _frmccdmatch.line(_frmccdmatch.graphics, (int)(117 - (shalfpixel == "" ? 0 : Double.Parse(shalfpixel, cul)))
            , (int)(191 - (shalfpixel == "" ? 0 : Double.Parse(shalfpixel, cul)))
            , (int)(117 + (shalfpixel == "" ? 0 : Double.Parse(shalfpixel, cul)))
            , (int)(191 + (shalfpixel == "" ? 0 : Double.Parse(shalfpixel, cul))), Color.FromArgb(-65536), true, false);
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_calpixres");
                return "";
            }
        }

        /// <summary>
        /// Draws the chosen object picture into the top 240x170 area of _frmperf, then calls
        /// _drawondsobject. That call comes after the picture so that whatever it draws stays on
        /// top.
        /// </summary>
        private string _mnum42_click()
        {
            try {
                _frmperf.drawImage(_frmperf.graphics, this.Other.GetBitmapFromString("images/m42ppc.jpg"), 0, 0, 240, 170);
                _drawondsobject();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnum42_click");
                return "";
            }
        }
        /// <summary>
        /// Prepares the objective screen: sets the objective focal length floor, then fills the
        /// camera lens list and the CCD list.
        /// </summary>
        private string _frmccdobjective_show()
        {
            string si = "";
            try
            {
                _numobjfl.Minimum = new decimal(3); // range: objective lens range
                // Each combo entry at index i is paired with var_lensfl[i], which holds its focal
                // length as a bare number string. The two must stay in the same order, and
                // var_lensfl needs at least ten slots.
                _cmbcamlens.Items.Clear();
                _cmbcamlens.Items.Add("14mm");
                var_lensfl[0] = "14"; // add camera objective lens selection
                _cmbcamlens.Items.Add("28mm");
                var_lensfl[1] = "28";
                _cmbcamlens.Items.Add("35mm");
                var_lensfl[2] = "35";
                _cmbcamlens.Items.Add("50mm");
                var_lensfl[3] = "50";
                _cmbcamlens.Items.Add("85mm");
                var_lensfl[4] = "85";
                _cmbcamlens.Items.Add("135mm");
                var_lensfl[5] = "135";
                _cmbcamlens.Items.Add("200mm");
                var_lensfl[6] = "200";
                _cmbcamlens.Items.Add("300mm");
                var_lensfl[7] = "300";
                _cmbcamlens.Items.Add("400mm");
                var_lensfl[8] = "400";
                _cmbcamlens.Items.Add("500mm");
                var_lensfl[9] = "500";
                // Index 1 preselects the 28mm entry.
                _cmbcamlens.SelectedIndex = 1; // camera objective lens
                // Clearing first keeps repeated showings from appending duplicate CCD names.
                _cmbccdobj.Items.Clear(); // clear box
                // Adds one entry per row of the CCD table's default view, taken from its first
                // grid column. The loop counter is a string that is parsed and incremented on each
                // pass. If the view is empty, setting SelectedIndex to 0 below throws and the
                // catch reports it.
                for (si = "0"; (int.Parse(si) <= (_tblccd.dataTable.DefaultView.Count - 1)); si = (si == "" ? 0 : Double.Parse(si, cul) + 1).ToString(cul)) {
                    _cmbccdobj.Items.Add(_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[0].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true));
                }
                _cmbccdobj.SelectedIndex = 0;
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmccdobjective_show");
                return "";
            }
        }

        /// <summary>
        /// Prepares the CCD match screen: relabels inputs, sets fonts, enlarges the text boxes when
        /// cPPC is "false", sets control minimums, derives var_seeing and fills the CCD match list.
        /// </summary>
        private string _frmccdmatch_show()
        {
            string si = "";
            try
            {
                _label67.Text = "Pixel size [µm]";
                _label66.Text = "Seeing [\"]";
                _txtps.Font = new Font(_txtps.Font.Name, 9, _txtps.Font.Style);
                _txtsee.Font = new Font(_txtsee.Font.Name, 9, _txtsee.Font.Style);
                // Width and height grow relative to their current size, so each call with cPPC
                // "false" adds another 10 and 2.
                if (cPPC == "false") {
                    _txtsee.Width = _txtsee.Width + 10;
                    _txtsee.Height = _txtsee.Height + 2;
                    _txtps.Width = _txtps.Width + 10;
                    _txtps.Height = _txtps.Height + 2;
                }
                _numseeing.Minimum = new decimal(10); // range: seeing
                // var_seeing is 75% of the control value divided by 10: a value of 20 gives 2 -
                // 0.5 = 1.5. It reflects the control at show time, and _calpixres reads it later.
                var_seeing = ((double)_numseeing.Value / 10 - 0.25 * (double)_numseeing.Value / 10).ToString(cul);
                _numpixelsize.Minimum = new decimal(5); // range: pixel size
                _numfocallength.Minimum = new decimal(50); // range: focal length
                _cmbccdmatch.Items.Clear();
                // Same fill as the objective list, from the first column of _tblccd's default
                // view; an empty view makes SelectedIndex 0 throw.
                for (si = "0"; (int.Parse(si) <= (_tblccd.dataTable.DefaultView.Count - 1)); si = (si == "" ? 0 : Double.Parse(si, cul) + 1).ToString(cul)) {
                    _cmbccdmatch.Items.Add(_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[0].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true));
                }
                _cmbccdmatch.SelectedIndex = 0;
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmccdmatch_show");
                return "";
            }
        }

        /// <summary>
        /// Filters key input for _txtfl. Backspace (code 8) and codes 43 to 57 pass, which are '+',
        /// ',', '-', '.', '/' and the digits; any other key is marked handled. An empty var_key
        /// would throw on var_key[0] and end in ShowError.
        /// </summary>
        private string _txtfl_keypress(string var_key)
        {
            try {
                if (((int)var_key[0]).ToString(cul) != "8" && (var_key[0] < 43 || var_key[0] > 57)) {
                    _txtfl.handled = true;
                }
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_txtfl_keypress");
                return "";
            }
        }
        /// <summary>
        /// Fills the aperture list with ten sizes and keeps var_apt[i] as the millimetre value for
        /// entry i, so list order and array order must match. Index 3 preselects the 130mm entry.
        /// </summary>
        private string _frmaperture_show()
        {
            try
            {
                _cmbaperture.Items.Clear(); // scope apertures
                _cmbaperture.Items.Add("60mm (2.4 inch)");
                var_apt[0] = "60"; // add scope selection
                _cmbaperture.Items.Add("90mm (3.5 inch)");
                var_apt[1] = "90";
                _cmbaperture.Items.Add("100mm (4 inch)");
                var_apt[2] = "100";
                _cmbaperture.Items.Add("130mm (5 inch)");
                var_apt[3] = "130";
                _cmbaperture.Items.Add("150mm (6 inch)");
                var_apt[4] = "150";
                _cmbaperture.Items.Add("200mm (8 inch)");
                var_apt[5] = "200";
                _cmbaperture.Items.Add("250mm (10 inch)");
                var_apt[6] = "250";
                _cmbaperture.Items.Add("300mm (12 inch)");
                var_apt[7] = "300";
                _cmbaperture.Items.Add("350mm (14 inch)");
                var_apt[8] = "350";
                _cmbaperture.Items.Add("400mm (16 inch)");
                var_apt[9] = "400";
                _cmbaperture.SelectedIndex = 3; // telescope aperture
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmaperture_show");
                return "";
            }
        }

        /// <summary>
        /// Setting RowFilter replaces any earlier filter on the telescope view rather than
        /// combining with it. '*' in a LIKE pattern is a wildcard, so any Type containing "Refrac"
        /// matches.
        /// </summary>
        private string _mnufilterrefractor_click()
        {
            try {
                _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Refrac*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilterrefractor_click");
                return "";
            }
        }
        /// <summary>
        /// Apparent field is the binocular field control divided by 10, times magnification,
        /// rounded to one decimal: 65 and 8 give 6.5*8 = 52.
        /// </summary>
        private string _buttbino3_click()
        {
            try
            {
                _labbinodisplay.Text = Math.Round((double)_numbinofov.Value / 10 * (double)_numbinomag.Value, 1).ToString(cul);
                _labbinounit.Text = "Apparent FOV [°]";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_buttbino3_click");
                return "";
            }
        }

        /// <summary>
        /// Any eyepiece value change reruns _simulatevalues so the simulated output follows the
        /// control.
        /// </summary>
        private string _numepc_valuechanged()
        {
            try
            {
                _simulatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_numepc_valuechanged");
                return "";
            }
        }
        /// <summary>
        /// Same pattern as the other picture handler: the image is drawn first, then
        /// _drawondsobject draws over it.
        /// </summary>
        private string _mnumoon_click()
        {
            try {
                _frmperf.drawImage(_frmperf.graphics, this.Other.GetBitmapFromString("images/monppc.jpg"), 0, 0, 240, 170);
                _drawondsobject();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumoon_click");
                return "";
            }
        }

        /// <summary>
        /// Restricts the telescope view to rows whose TELESCOPE text contains the given fragment,
        /// replacing any previous filter.
        /// </summary>
        private string _mnumfccelestron_click()
        {
            try {
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*celes*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumfccelestron_click");
                return "";
            }
        }
        /// <summary>
        /// Copies grid columns 1 and 2 of the eyepiece table's current row into the two text boxes.
        /// Both reads use CurrentCell.RowNumber, so they come from the same row.
        /// </summary>
        private string _cmdselecteyepiece_click()
        {
            try
            {
                _txtoc.Text = _tblepc.GetCell(_tblepc.TableStyles[0].GridColumnStyles[1].MappingName, _tblepc.CurrentCell.RowNumber, true);
                _txtfov.Text = _tblepc.GetCell(_tblepc.TableStyles[0].GridColumnStyles[2].MappingName, _tblepc.CurrentCell.RowNumber, true);
                var_changes = "true";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_cmdselecteyepiece_click");
                return "";
            }
        }
        /// <summary>
        /// Explains the colour code of the match LED that _calpixres sets.
        /// </summary>
        private string _imgbuttmatch_click()
        {
            try
            {
                MessageBox.Show("Red: unmatched\r\nYellow: acceptable match\r\nGreen: ideal match", " CCD Matching", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); // msgbox function
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_imgbuttmatch_click");
                return "";
            }
        }

        /// <summary>
        /// Draws the selected CCD's field on a star chart. It reads sensor size and pixel size from
        /// the selected _tblccd row, computes field, resolution and an exposure figure, picks a
        /// chart scale, and then draws text and a marker.
        /// </summary>
        private string _calculateccdfield()
        {
            string shalfheight = "";
            string shalfwidth = "";
            string sscale = "";
            string si = "";
            string simagetop = "";
            string sfl = "";
            string sfovx = "", sfovy = "", sfovacross = "", sresx = "", sresy = "";
            try
            {
                si = _cmbccdobj.SelectedIndex.ToString(cul);
                // With nothing selected, SelectedIndex is -1 and the method stops before touching
                // the table.
                if ((si == "" ? 0 : Double.Parse(si, cul)) < 0) {
                    return "";
                }
                
                // Vertical offset of the chart image.
                simagetop = "35";
                sfl = _numobjfl.Value.ToString(cul);
                // Columns 1 to 4 of the row give sensor width, sensor height, pixel width and
                // pixel height, stored in shared fields.
                var_ccdx = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[1].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true);
                var_ccdy = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[2].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true);
                var_pixx = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[3].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true);
                var_pixy = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[4].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true);
                // Field per axis is atan(size / focal length) scaled by var_rad, and the result is
                // displayed in degrees. _numobjfl has a minimum of 3, so the divisor is not zero.
                sfovx = (Math.Atan((var_ccdx == "" ? 0 : Double.Parse(var_ccdx, cul)) / (sfl == "" ? 0 : Double.Parse(sfl, cul))) * (var_rad == "" ? 0 : Double.Parse(var_rad, cul))).ToString(cul);
                sfovy = (Math.Atan((var_ccdy == "" ? 0 : Double.Parse(var_ccdy, cul)) / (sfl == "" ? 0 : Double.Parse(sfl, cul))) * (var_rad == "" ? 0 : Double.Parse(var_rad, cul))).ToString(cul);
                // Diagonal field is the Pythagorean combination of the two axes, e.g. 3 and 4 give
                // 5.
                sfovacross = Math.Sqrt((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) * (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) + (sfovy == "" ? 0 : Double.Parse(sfovy, cul)) * (sfovy == "" ? 0 : Double.Parse(sfovy, cul))).ToString(cul);
                // Resolution scales pixel size over focal length by 206: pixel 9 and focal length
                // 500 give 3.7.
                sresx = (206  * (var_pixx == "" ? 0 : Double.Parse(var_pixx, cul)) / (sfl == "" ? 0 : Double.Parse(sfl, cul))).ToString(cul);
                sresy = (206  * (var_pixy == "" ? 0 : Double.Parse(var_pixy, cul)) / (sfl == "" ? 0 : Double.Parse(sfl, cul))).ToString(cul);
                // Picks the smallest chart scale that covers the horizontal field, e.g. 1.15 maps
                // to 1.5 and 12 maps to 15. A field of exactly 1, of 0 or below, or above 75
                // matches no band, so var_fov keeps its earlier value.
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 0 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) < 1) {
                    var_fov = "1";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 1 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 1.5) {
                    var_fov = "1.5";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 1.5 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 2.5) {
                    var_fov = "2.5";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 2.5 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 5) {
                    var_fov = "5";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 5 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 10) {
                    var_fov = "10";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 10 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 15) {
                    var_fov = "15";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 15 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 20) {
                    var_fov = "20";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 20 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 30) {
                    var_fov = "30";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 30 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 40) {
                    var_fov = "40";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 40 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 50) {
                    var_fov = "50";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 50 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 60) {
                    var_fov = "60";
                }
                if ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) > 60 && (sfovx == "" ? 0 : Double.Parse(sfovx, cul)) <= 75) {
                    var_fov = "75";
                }
                _frmccdobjective.line(_frmccdobjective.graphics, 0, 20, 240, 240, Color.FromArgb(-16777216), true, true);
                // The chart file name is built from var_fov, so one image must exist for each band
                // value.
                _frmccdobjective.drawImage(_frmccdobjective.graphics, this.Other.GetBitmapFromString("images\\orion" + var_fov + ".jpg"), 0, (int)(simagetop == "" ? 0 : Double.Parse(simagetop, cul)), 240, 214);
                // Pixels per degree is the 240-pixel chart width divided by the chart scale, e.g.
                // 1.5 gives 160.
                sscale = (240  / (var_fov == "" ? 0 : Double.Parse(var_fov, cul))).ToString(cul);
                // Half extents in pixels: a field of 1.15 at 160 pixels per degree gives a half
                // width of 92.
                shalfwidth = ((sfovx == "" ? 0 : Double.Parse(sfovx, cul)) / 2 * (sscale == "" ? 0 : Double.Parse(sscale, cul))).ToString(cul); // display CCD dims
                shalfheight = ((sfovy == "" ? 0 : Double.Parse(sfovy, cul)) / 2 * (sscale == "" ? 0 : Double.Parse(sscale, cul))).ToString(cul);
                // The marker is centred at (120,124) and spans twice the half extents on each
                // axis.
                _frmccdobjective.line(_frmccdobjective.graphics, (int)(120 - (shalfwidth == "" ? 0 : Double.Parse(shalfwidth, cul)))
            , (int)(124 - (shalfheight == "" ? 0 : Double.Parse(shalfheight, cul)))
            , (int)(120 + (shalfwidth == "" ? 0 : Double.Parse(shalfwidth, cul)))
            , (int)(124 + (shalfheight == "" ? 0 : Double.Parse(shalfheight, cul))), Color.FromArgb(-65536), true, false);
                _frmccdobjective.drawString(_frmccdobjective.graphics, "FOV = " + var_fov + "°", 7, 6, 24, 400, 400, Color.FromArgb(-1));
                _frmccdobjective.drawString(_frmccdobjective.graphics, "CCD FOV: " + FormatNumberValue(sfovx == "" ? 0 : Double.Parse(sfovx, cul), "N2") + " x " + FormatNumberValue(sfovy == "" ? 0 : Double.Parse(sfovy, cul), "N2") + "° (" + FormatNumberValue(sfovacross == "" ? 0 : Double.Parse(sfovacross, cul), "N1") + "° across)", 7, 6, 34, 400, 400, Color.FromArgb(-1));
                _frmccdobjective.drawString(_frmccdobjective.graphics, "Resolution: " + FormatNumberValue(sresx == "" ? 0 : Double.Parse(sresx, cul), "N1") + " x " + FormatNumberValue(sresy == "" ? 0 : Double.Parse(sresy, cul), "N1") + "\"/pixel", 7, 6, 44, 400, 400, Color.FromArgb(-1));
                // The exposure figure is 1000 * sensor width / 36 / focal length: width 10 and
                // focal length 500 give 0.56, shown as 0.6.
                _frmccdobjective.drawString(_frmccdobjective.graphics, "Unguided exposure: " + FormatNumberValue(1000 * (var_ccdx == "" ? 0 : Double.Parse(var_ccdx, cul)) / 36 / (sfl == "" ? 0 : Double.Parse(sfl, cul)), "N1") + " s x cos(decl) max.", 7, 6, 215, 400, 400, Color.FromArgb(-1));
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_calculateccdfield");
                return "";
            }
        }
        /// <summary>
        /// Opens formulae.htm from the data folder under b4pdir with the program named in
        /// var_browser.
        /// </summary>
        private string _mnuformulae_click()
        {
            try
            {
                this.Other.Shell(var_browser, b4pdir + "\\data\\formulae.htm");
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnuformulae_click");
                return "";
            }
        }
        /// <summary>
        /// Toggles the backlight flag, stored as the string "true" or "false", applies it through
        /// _hard and mirrors it in the menu check mark. Any value other than "true" counts as off,
        /// so it becomes "true".
        /// </summary>
        private string _mnubacklight_click()
        {
            try {
                // ToString of a bool gives "True" or "False", so lowercasing keeps later
                // comparisons and bool.Parse consistent.
                var_backlight = (!(var_backlight.ToLower(cul) == "true")).ToString(cul).ToLower(cul); // flip it (ensure lowercase)
                if (var_backlight.ToLower(cul) == "true") {
                    _hard.BackLightOn();
                }
                else {
                    _hard.BackLightNormal();
                }
                _mnubacklight.Checked = bool.Parse(var_backlight.ToLower(cul));
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnubacklight_click");
                return "";
            }
        }

        /// <summary>
        /// Twilight factor is the square root of objective size times magnification, rounded to one
        /// decimal: 50 and 8 give 20.
        /// </summary>
        private string _buttbino2_click()
        {
            try
            {
                _labbinodisplay.Text = Math.Round(Math.Sqrt((double)_numbinolens.Value * (double)_numbinomag.Value), 1).ToString(cul);
                _labbinounit.Text = "Twilight Factor";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_buttbino2_click");
                return "";
            }
        }
        /// <summary>
        /// Computes dew point from temperature and relative humidity, shows it in the chosen unit,
        /// and sets the dew LED by the spread between air temperature and dew point.
        /// </summary>
        private string _computedewpoint()
        {
            string sdewpoint = "";
            string vapourpressure = "", dewpoint = "";
            string srelhum = "", stemperature = "";
            try
            {
                stemperature = _numtemp.Value.ToString(cul);
                // Calculations run in Celsius: 86 °F becomes (86-32)/1.8 = 30.
                if (_chkfht.Checked) { // if in fahrenheit then do a conversion
                    stemperature = ((double.Parse(stemperature, cul) - 32) / 1.8).ToString(cul); // fahrenheit to celsius
                }
                srelhum = _numrh.Value.ToString(cul);

                // Builds the vapour pressure from 7.5*T/(237.3+T) plus 0.66077 through DDouble;
                // the next line scales it by relative humidity / 100.
                vapourpressure = (10 * new DDouble(0.66077 + 7.5 * double.Parse(stemperature, cul) / (237.3 + double.Parse(stemperature, cul)))).ToString(cul);
                vapourpressure = (double.Parse(vapourpressure, cul) * double.Parse(srelhum, cul)  / 100).ToString(cul);
                // Inverts the same relation to get the temperature at which the reduced pressure
                // is saturated. Here 0.66077 + 7.5 = 8.16077, which ties the denominator to the
                // constants above.
                dewpoint = ((0.66077 - Math.Log10(double.Parse(vapourpressure, cul))) * 237.3 / (Math.Log10(double.Parse(vapourpressure, cul)) - 8.16077)).ToString(cul);

                // Only the display is converted back to Fahrenheit; stemperature and dewpoint stay
                // in Celsius for the LED test below.
                if (_chkfht.Checked) {
                    sdewpoint = (double.Parse(dewpoint, cul) * 1.8 + 32).ToString(cul); // and display in fahrenheit
                    _labbasdew.Text = FormatNumberValue(sdewpoint == "" ? 0 : Double.Parse(sdewpoint, cul), "N1");
                }
                else {                                               // otherwise
                    sdewpoint = dewpoint;                            // dew point
                    _labbasdew.Text = FormatNumberValue(sdewpoint == "" ? 0 : Double.Parse(sdewpoint, cul), "N1");
                }

                // A spread below 5 gives red, between 5 and 10 yellow, and above 10 green,
                // measured in Celsius degrees even in Fahrenheit mode. A spread of exactly 5 or 10
                // sets no image, so the previous LED stays.
                if (double.Parse(stemperature, cul)  - double.Parse(dewpoint, cul) < 5) {
                    _imgbuttled.MyBitmap = this.Other.GetBitmapFromString("images\\ledred.gif");
                }
                if (double.Parse(stemperature, cul)  - double.Parse(dewpoint, cul) > 5 && (double.Parse(stemperature, cul)  - double.Parse(dewpoint, cul)) < 10) {
                    _imgbuttled.MyBitmap = this.Other.GetBitmapFromString("images\\ledyellow.gif");
                }
                if (double.Parse(stemperature, cul)  - double.Parse(dewpoint, cul) > 10) {
                    _imgbuttled.MyBitmap = this.Other.GetBitmapFromString("images\\ledgreen.gif");
                }

                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_computedewpoint");
                return "";
            }
        }
        /// <summary>
        /// Same substring filter on the TELESCOPE column with another fragment, replacing the
        /// current filter.
        /// </summary>
        private string _mnumfctakahashi_click()
        {
            try {
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*takaha*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumfctakahashi_click");
                return "";
            }
        }


        /// <summary>
        /// Filters the telescope view on the Type column, matching any type containing "Astrog",
        /// and replaces the current filter.
        /// </summary>
        private string _mnufilterastrograph_click()
        {
            try {
                _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Astrog*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilterastrograph_click");
                return "";
            }
        }


    }
}
