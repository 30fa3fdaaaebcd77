/*
 * Event handlers for several forms read rows from bound tables and write the values into controls,
 * or draw onto form graphics. Binocular selection computes optical figures from one table row into
 * a text box and draws the field circle. Scope selection copies the current grid row into text
 * boxes, and the menu handlers set or clear DataView row filters. Showing the orientation form
 * fills the telescope-type combo and the path grid `var_ori`, which `_placeorientationimage` later
 * reads by type and imager. Every handler catches exceptions, reports them through `ShowError`
 * with its own name and returns "".
 */
using System;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// Reads columns 1 to 6 of the selected row of `_tblbin` as magnification, objective, true
        /// FOV, eye relief, near focus and weight. An empty index means row 0. It then derives the
        /// other figures from these strings, parsing each one with `cul` at every use.
        /// </summary>
        private string _cmbbino_selectionchanged(string var_index, string var_value)
        {
            string trueFov = "";string text = "";
            string eyeRelief = "";
            string nearFocus = "";
            string objective = "";
            string magnification = "";string weight = "";
            string exitPupil = "";
            try
            {
                var_changes = "true";
                // Cuts the text box back to 102 only when it is taller than 230, then always moves
                // it to top 188.
                if (_txtb.Height > 230d)
                {
                    _txtb.Height = 102;
                }
                _txtb.Top = 188;
                magnification = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[1].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                objective = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[2].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                trueFov = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[3].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                eyeRelief = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[4].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                nearFocus = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[5].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                weight = _tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[6].MappingName, (int)(var_index == "" ? 0d : double.Parse(var_index, cul)), true);
                // Gives the exit pupil as objective divided by magnification, so 50 and 10 give
                // "5.0".
                exitPupil = FormatNumberValue((objective == "" ? 0d : double.Parse(objective, cul)) / (magnification == "" ? 0d : double.Parse(magnification, cul)), "n1");
                _frmbino.line(_frmbino.foreGraphics, 0, 35, 240, 215, System.Drawing.Color.FromArgb(4, 4, 4), true, true);
                // The radius is the true FOV over 2 times 24 pixels, so 6.5° gives 78. The circle
                // is drawn twice on the same centre and radius, differing only in colour and the
                // last flag.
                _frmbino.circle(_frmbino.foreGraphics, 120, 114, (int)((trueFov == "" ? 0d : double.Parse(trueFov, cul)) / 2d * 24d), System.Drawing.Color.FromArgb(-16777216), true);
                _frmbino.circle(_frmbino.foreGraphics, 120, 114, (int)((trueFov == "" ? 0d : double.Parse(trueFov, cul)) / 2d * 24d), System.Drawing.Color.FromArgb(-16776961), false);
                _frmbino.drawString(_frmbino.graphics, "FOV " + trueFov + "°", 7d, 3, 25, 400, 400, System.Drawing.Color.FromArgb(-1));
                text = ("Objective: " + objective + "mm" + "\r\n");
                text = (text + ("Magnification: " + magnification + "x" + "\r\n"));
                text = (text + ("Exit pupil: " + exitPupil + "mm" + "\r\n"));
                // "-999" marks an eye relief with no value, and that line is then left out of the
                // text.
                if (!CompareEqual(eyeRelief, "-999"))
                {
                    text = (text + ("Eye relief: " + eyeRelief + "mm" + "\r\n"));
                }
                // Works out the objective/magnification ratio again instead of reusing
                // `exitPupil`, which is already a formatted string.
                text = (text + ("Relative brightness: " + ((objective == "" ? 0d : double.Parse(objective, cul)) / (magnification == "" ? 0d : double.Parse(magnification, cul)) * new DDouble(2d)).ToString("n1", cul) + "\r\n"));
                text = (text + ("True FOV: " + trueFov + "°\r\n"));
                // Apparent FOV is true FOV times magnification, so 6.5 × 10 gives "65.0".
                text = (text + ("Apparent FOV: " + ((trueFov == "" ? 0d : double.Parse(trueFov, cul)) * (magnification == "" ? 0d : double.Parse(magnification, cul))).ToString("n1", cul) + "°\r\n"));
                // The true FOV is divided by `var_rad` before `Math.Sin`, which takes radians. The
                // result is scaled to metres per 1000 m and formatted with no decimals.
                text = (text + ("Linear FOV: " + (Math.Sin((trueFov == "" ? 0d : double.Parse(trueFov, cul)) / (var_rad == "" ? 0d : double.Parse(var_rad, cul))) * 1000d).ToString("n0", cul) + "m/1000m" + "\r\n"));
                // Twilight factor is √(objective × magnification), so √(50 × 10) gives "22.4".
                text = (text + ("Twilight factor: " + Math.Sqrt((objective == "" ? 0d : double.Parse(objective, cul)) * (magnification == "" ? 0d : double.Parse(magnification, cul))).ToString("n1", cul) + "\r\n"));
                // 7.5 + 5·log10(objective/10), so a 50 mm objective gives 7.5 + 3.49, which
                // formats as "11.0".
                text = (text + ("Limiting magnitude: " + (7.5 + 5d * Math.Log10((objective == "" ? 0d : double.Parse(objective, cul)) / 10d)).ToString("n1", cul) + "mv" + "\r\n"));
                text = (text + ("Light gathering ability: " + ((objective == "" ? 0d : double.Parse(objective, cul)) / 7d * new DDouble(2d)).ToString("n0", cul) + "x" + "\r\n"));
                // 115.80 divided by the objective, so 50 mm gives 2.316, shown as "2.3".
                text = (text + ("Resolving limit: " + (115.80d / (objective == "" ? 0d : double.Parse(objective, cul))).ToString("n1", cul) + "\"\r\n"));
                if (!CompareEqual(nearFocus, "-999"))
                {
                    text = (text + ("Near focus: " + nearFocus + "m" + "\r\n"));
                }
                // Weight is always the last line and is followed by a blank line.
                text = (text + ("Weight: " + weight + "gr" + "\r\n" + "\r\n"));
                _txtb.Text = text;
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_cmbbino_selectionchanged");
                return "";
            }
        }
        private string _mnufilterreseteyepieces_click()
        {
            try
            {
                // An empty RowFilter shows every eyepiece row again.
                _tblepc.dataTable.DefaultView.RowFilter = "";
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_mnufilterreseteyepieces_click");
                return "";
            }
        }
        /// <summary>
        /// Copies columns 0, 1, 2 and 4 of the current grid row into the scope fields, skipping
        /// column 3, and marks the data as changed.
        /// </summary>
        private string _cmdselectscope_click()
        {
            try
            {
                _txtscope.Text = _tblsco.GetCell(_tblsco.TableStyles[0].GridColumnStyles[0].MappingName, _tblsco.CurrentCell.RowNumber, true);
                _txtap.Text = _tblsco.GetCell(_tblsco.TableStyles[0].GridColumnStyles[1].MappingName, _tblsco.CurrentCell.RowNumber, true);
                _txtfl.Text = _tblsco.GetCell(_tblsco.TableStyles[0].GridColumnStyles[2].MappingName, _tblsco.CurrentCell.RowNumber, true);
                _txtobs.Text = _tblsco.GetCell(_tblsco.TableStyles[0].GridColumnStyles[4].MappingName, _tblsco.CurrentCell.RowNumber, true);
                var_changes = "true";
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_cmdselectscope_click");
                return "";
            }
        }
        private string _cmbcamlens_selectionchanged(string var_index, string var_value)
        {
            string focalLength = "";
            try
            {
                // Uses the combo index to pick a focal-length string out of `var_lensfl`.
                focalLength = var_lensfl[(int)(var_index == "" ? 0d : double.Parse(var_index, cul))];
                // A null or empty entry gives 0. Other values are truncated to an int, so "35.5"
                // gives 35. If the control rejects the value, the catch below reports it.
                _numobjfl.Value = (int)(focalLength == null ? 0d : double.Parse(focalLength == "" ? "0" : focalLength, cul));
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_cmbcamlens_selectionchanged");
                return "";
            }
        }
        private string _mnumfcmeade_click()
        {
            try
            {
                // The wildcards on both sides match any telescope name that contains the word
                // anywhere.
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*meade*'";
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_mnumfcmeade_click");
                return "";
            }
        }
        private string _cmdcancelscope_click()
        {
            try
            {
                _frmselectscope.close();
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_cmdcancelscope_click");
                return "";
            }
        }
        private string _placeorientationimage(string var_imager)
        {
            string imagePath = "";
            try
            {
                // The row comes from the selected telescope type and the column from `var_imager`.
                // An empty `var_imager` gives column 0.
                imagePath = var_ori[_cmbteltype.SelectedIndex, (int)(var_imager == "" ? 0d : double.Parse(var_imager, cul))];
                // A null grid entry is turned into "" before the bitmap is loaded, and the image
                // is drawn into a 240×180 box at y 40.
                _frmorientation.drawImage(_frmorientation.graphics, this.Other.GetBitmapFromString(imagePath == null ? "" : imagePath), 0, 40, 240, 180);
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_placeorientationimage");
                return "";
            }
        }
        private string _mnuccdmatch_click()
        {
            try
            {
                _frmccdmatch.show();
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_mnuccdmatch_click");
                return "";
            }
        }
        private string _frmorientation_show()
        {
            try
            {
                // Clearing first stops the three types from piling up each time the form is shown.
                _cmbteltype.Items.Clear();
                _cmbteltype.Items.Add("Refractor");
                _cmbteltype.Items.Add("Cassegrain");
                _cmbteltype.Items.Add("Newtonian Reflector");
                _imgbuttcd.MyBitmap = this.Other.GetBitmapFromString("images/cd.gif");
                _imgbuttep.MyBitmap = this.Other.GetBitmapFromString("images/ep.gif");
                _imgbuttsd.MyBitmap = this.Other.GetBitmapFromString("images/sd.gif");
                _imgbutted.MyBitmap = this.Other.GetBitmapFromString("images/ed.gif");
                // Each row is a telescope type in combo order and each column is an imager. Only
                // columns 0 and 1 are filled for the Newtonian row.
                var_ori[0, 0] = "images/r0.jpg";
                var_ori[0, 1] = "images/r3.jpg";
                var_ori[0, 2] = "images/r1.jpg";
                var_ori[0, 3] = "images/r0.jpg";
                var_ori[1, 0] = "images/r0.jpg";
                var_ori[1, 1] = "images/r3.jpg";
                var_ori[1, 2] = "images/r1.jpg";
                var_ori[1, 3] = "images/r0.jpg";
                var_ori[2, 0] = "images/r0.jpg";
                var_ori[2, 1] = "images/r3.jpg";
                // The combo is set to the first type only after the path grid has been filled.
                _cmbteltype.SelectedIndex = 0;
                _labimager.Text = " Camera on focal plane";
                return "";
            }
            catch (Exception ex)
            {
                ShowError(ex, "_frmorientation_show");
                return "";
            }
        }
    }
}
