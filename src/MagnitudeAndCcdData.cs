/*
 * Partial-class handlers for an astronomy calculator. They compute limiting magnitudes, aperture
 * figures, binocular brightness and CCD sensor facts, and draw field-of-view overlays on forms.
 * Some handlers filter the telescope and eyepiece tables or gate keyboard input. Every method
 * wraps its body in try/catch, passes any exception to ShowError together with its own name, and
 * returns an empty string either way. Values mostly travel as culture-formatted strings in var_
 * fields and are parsed back with `cul`; an empty string is read as 0.
 */
using System;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic
{
public partial class b4p
{
 /// <summary>
 /// Lowercases the format and checks its first letter. For "d" formats the value is cast to int
 /// first, which truncates toward zero, so 3.7 with "D3" gives "003". Any other format, such as
 /// "F2", formats the double directly. An empty format string throws at f[0].
 /// </summary>
 string FormatNumberValue(double var_value, string var_format)
 {
  string f = var_format.ToLower(cul);
  return f[0] != 'd' ? var_value.ToString(f, cul) : ((int)var_value).ToString(f, cul);
 }

 /// <summary>
 /// Both result labels are recomputed from the current control values, so any input handler can
 /// call this one. var_ap is not declared here, so this method overwrites a shared field that other
 /// code may read.
 /// </summary>
 string _computerealmagnitudelimit()
 {string var_pupil = "", var_visibility = "", var_transmittance = "", var_obstr = "";
try
   {
    var_ap = _numrealap.Value.ToString(cul); var_pupil = _numrealpupil.Value.ToString(cul); var_visibility = _numrealvisibility.Value.ToString(cul);
    // Percent controls are scaled to fractions, so 90 becomes 0.9. The number is then turned into
    // a string that the next line parses back.
    var_transmittance = ((double)_numrealtransmittance.Value * 0.01).ToString(cul); var_obstr = ((double)_numrealobstruction.Value * 0.01).ToString(cul);
    // The visibility value plus 2.512 times the log10 of a product. The product is aperture/pupil,
    // times a DDouble built from 2, times transmittance, times (1 - obstruction times that
    // DDouble). A pupil of 0 makes the division infinite rather than throwing, because the
    // arithmetic is double.
    _labrealistic.Text = "  " + FormatNumberValue((var_visibility == "" ? 0d : double.Parse(var_visibility, cul)) + 2.512 * System.Math.Log10((var_ap == "" ? 0d : double.Parse(var_ap, cul)) / (var_pupil == "" ? 0d : double.Parse(var_pupil, cul)) * new DDouble(2d) * (var_transmittance == "" ? 0d : double.Parse(var_transmittance, cul)) * (1d - (var_obstr == "" ? 0d : double.Parse(var_obstr, cul)) * new DDouble(2d))), "F2");
    // Uses only the aperture. For example, an aperture of 100 gives 7.5 + 5*log10(10) = 12.5,
    // shown as "12.50".
    _labtheoretic.Text = "  " + FormatNumberValue(7.5 + 5 * System.Math.Log10((var_ap == "" ? 0d : double.Parse(var_ap, cul)) / 10), "F2");
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_computerealmagnitudelimit");
  return "";
 }
}

 string _mnumfcvixen_click()
 {try
   {
    // DataView LIKE with * wildcards matches the text anywhere in the column. With the table's
    // default settings the match ignores case.
    _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*vixen*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnumfcvixen_click");
  return "";
 }
}

 string _cmdsco_click()
 {try
   {
    _frmselectscope.show();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_cmdsco_click");
  return "";
 }
}

 string _mnufilternewton_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Newton*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnufilternewton_click");
  return "";
 }
}

 string _mnumfctelevue_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*tele vue*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnumfctelevue_click");
  return "";
 }
}

 /// <summary>
 /// Clearing RowFilter removes any of the scope filters set by the other menu handlers.
 /// </summary>
 string _mnufilterresetscopes_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnufilterresetscopes_click");
  return "";
 }
}

 /// <summary>
 /// var_row is parsed as a row index, with an empty string meaning row 0. Each cell is fetched by
 /// the mapping name of grid column 0–6 in the first table style, so the column order of that style
 /// fixes which field is which.
 /// </summary>
 string _showccddata(string var_row)
 {string var_lineres = "", var_pixels = "", var_text = "", var_cx = "", var_cy = "", var_sx = "", var_sy = "";
try
   {
    _frmccdfacts.drawImage(_frmccdfacts.graphics, this.Other.GetBitmapFromString("images\\film-pos.gif"), 37, 110);
    _labccdcam.Text = "  Data - " + _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[0].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true);
    // var_ccdx, var_ccdy, var_pixx, var_pixy, var_horl and var_verl are fields, not locals, so the
    // values read here stay set after the method returns.
    var_ccdx = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[1].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true); var_ccdy = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[2].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true); var_pixx = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[3].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true); var_pixy = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[4].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true); var_horl = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[5].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true); var_verl = _tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[6].MappingName, (int)(var_row == "" ? 0d : double.Parse(var_row, cul)), true);
    // Uses only the vertical pixel size. For 5 µm: 1/(2*5/1000) = 100 line pairs per mm. A size of
    // 0 yields infinity instead of an exception.
    var_lineres = (1 / (2 * (var_pixy == "" ? 0d : double.Parse(var_pixy, cul)) / 1000)).ToString(cul);
    var_pixels = ((var_horl == "" ? 0d : double.Parse(var_horl, cul)) * (var_verl == "" ? 0d : double.Parse(var_verl, cul))).ToString(cul);
    // The two conditions are complementary (>= and <), so exactly one sensor-class line is
    // written. For example, 1600x1200 = 1,920,000 gives "1.9 Megapixel", while 640x480 = 307,200
    // gives "307 Kilopixel".
    if ((var_pixels == "" ? 0d : double.Parse(var_pixels, cul)) >= 1000000) {var_text = "Sensor class: " + FormatNumberValue((var_pixels == "" ? 0d : double.Parse(var_pixels, cul)) / 1000000, "N1") + " Megapixel\r\n"; }
    if ((var_pixels == "" ? 0d : double.Parse(var_pixels, cul)) < 1000000) {var_text = "Sensor class: " + FormatNumberValue((var_pixels == "" ? 0d : double.Parse(var_pixels, cul)) / 1000, "N0") + " Kilopixel\r\n"; }
    var_text += "Pixel area: " + var_horl + " x " + var_verl + " pixels\r\n"; var_text += "Light area: " + var_ccdx + " x " + var_ccdy + "mm\r\n"; var_text += "Pixel size: " + var_pixx + " x " + var_pixy +"µm\r\n"; var_text += "Line resolution: " + FormatNumberValue(var_lineres == "" ? 0d : double.Parse(var_lineres, cul), "N0") + "l/mm\r\n";
    _labccd.Text = var_text;
    // The coordinates are symmetric about (120,185), and the sensor width and height in mm are
    // scaled by 640/288 and 390/180. A 9 mm width gives an offset of 20 px, so x runs from 100 to
    // 140. Truncation by the int cast can shift the result by a pixel.
    var_cx = "120"; var_cy = "185"; var_sx = (640d / 288d).ToString(cul); var_sy = (390d / 180d).ToString(cul); _frmccdfacts.line(_frmccdfacts.graphics, (int)((var_cx == "" ? 0d : double.Parse(var_cx, cul)) - (var_ccdx == "" ? 0d : double.Parse(var_ccdx, cul)) * (var_sx == "" ? 0d : double.Parse(var_sx, cul))), (int)((var_cy == "" ? 0d : double.Parse(var_cy, cul)) - (var_ccdy == "" ? 0d : double.Parse(var_ccdy, cul)) * (var_sy == "" ? 0d : double.Parse(var_sy, cul))), (int)((var_cx == "" ? 0d : double.Parse(var_cx, cul)) + (var_ccdx == "" ? 0d : double.Parse(var_ccdx, cul)) * (var_sx == "" ? 0d : double.Parse(var_sx, cul))), (int)((var_cy == "" ? 0d : double.Parse(var_cy, cul)) + (var_ccdy == "" ? 0d : double.Parse(var_ccdy, cul)) * (var_sy == "" ? 0d : double.Parse(var_sy, cul))), System.Drawing.Color.FromArgb(255,255,0), true, false);
    // The form is shown only after the image, label and outline are set.
    _frmccdfacts.show();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_showccddata");
  return "";
 }
}

 string _frmbasics_show()
 {try
   {
    // The lower limits and the Celsius flag are reset before the two calculations run, so they
    // start from these settings.
    _label50.Text = "T[°C]"; _numtemp.Minimum = -50; _numrh.Minimum = 1; _numfl.Minimum = 3; _numfilm.Minimum = 3; var_celsius = "true";
    _computedewpoint(); _calcmaxexposure();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_frmbasics_show");
  return "";
 }
}

 string _mnuccdobjective_click()
 {try
   {
    _frmccdobjective.show();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnuccdobjective_click");
  return "";
 }
}

 string _btnccd_click()
 {try
   {
    // Passes the combo index minus one, so combo entry 1 maps to table row 0. Entry 0 yields "-1",
    // which goes through to GetCell unchanged.
    _showccddata((_cmbcam.SelectedIndex - 1).ToString(cul));
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_btnccd_click");
  return "";
 }
}

 string _txtoc_keypress(string var_key)
 {try
   {
    // A key passes only if its code is 8 (backspace) or lies in 43–57. That range covers '+', ',',
    // '-', '.', '/' and the digits. For example, 'a' (97) and space (32) are marked handled, which
    // blocks them.
    int c = var_key[0];
    if ((c.ToString(cul) != "8" && var_key[0] < 43) || var_key[0] > 57)
     {
      _txtoc.handled = true;
     }
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_txtoc_keypress");
  return "";
 }
}

 string _mnufilterdallkirkham_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Kirkham*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnufilterdallkirkham_click");
  return "";
 }
}

 string _mnumfckenko_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*kenko*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnumfckenko_click");
  return "";
 }
}

 string _mnusimrealmag_click()
 {try
   {
    // These lower limits are set before the form is shown.
    _numrealap.Minimum = 60; _numrealpupil.Minimum = 3; _numrealvisibility.Minimum = 1; _numrealtransmittance.Minimum = 80; _numrealobstruction.Minimum = 0;
    _frmreallimmag.show();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnusimrealmag_click");
  return "";
 }
}

 string _mnuccdobj_click()
 {try
   {
    // Unlike _btnccd_click, this passes the combo index directly, with no minus-one offset.
    _showccddata(_cmbccdobj.SelectedIndex.ToString(cul));
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnuccdobj_click");
  return "";
 }
}

 string _numrealpupil_valuechanged()
 {try
   {
    _computerealmagnitudelimit();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_numrealpupil_valuechanged");
  return "";
 }
}

 string _mnum45_click()
 {try
   {
    // The photo fills 0,0 to 240x170 before _drawondsobject draws the overlay, so the outline and
    // caption appear on top of it.
    _frmperf.drawImage(_frmperf.graphics, this.Other.GetBitmapFromString("images/m45ppc.jpg"), 0, 0, 240, 170);
    _drawondsobject();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnum45_click");
  return "";
 }
}

 string _drawondsobject()
 {string var_cx = "", var_cy = "", var_scale = "", var_dx = "", var_dy = "", var_lenstext = "";
try
   {
    // The text box is kept below the 170 px tall image drawn by _mnum45_click.
    if (_txtp.Height > 250) {_txtp.Height = 100; }
    _txtp.Top = 170;
    // The overlay is centred horizontally on the screen, 85 px down, at 80 px per degree of field.
    var_cx = (screenX / 2d).ToString(cul); var_cy = "85"; var_scale = 80.ToString(cul);
    // Camera mode is chosen by a case-insensitive compare with "true". Any other value, including
    // empty, takes the eyepiece (circle) branch.
    if (var_ccdcam.ToLower(cul) == "true")
     {
      // Half-extents come from the field fields var_fowx and var_fowy. A 1.2° wide field gives
      // 1.2/2*80 = 48 px each side of centre.
      var_dx = ((var_fowx == "" ? 0d : double.Parse(var_fowx, cul)) / 2 * (var_scale == "" ? 0d : double.Parse(var_scale, cul))).ToString(cul); var_dy = ((var_fowy == "" ? 0d : double.Parse(var_fowy, cul)) / 2 * (var_scale == "" ? 0d : double.Parse(var_scale, cul))).ToString(cul);
      _frmperf.line(_frmperf.graphics, (int)((var_cx == "" ? 0d : double.Parse(var_cx, cul)) - (var_dx == "" ? 0d : double.Parse(var_dx, cul))), (int)((var_cy == "" ? 0d : double.Parse(var_cy, cul)) - (var_dy == "" ? 0d : double.Parse(var_dy, cul))), (int)((var_cx == "" ? 0d : double.Parse(var_cx, cul)) + (var_dx == "" ? 0d : double.Parse(var_dx, cul))), (int)((var_cy == "" ? 0d : double.Parse(var_cy, cul)) + (var_dy == "" ? 0d : double.Parse(var_dy, cul))), System.Drawing.Color.FromArgb(255,0,0), true, false);
      // Degrees are multiplied by 60 and shown as arcminutes, so 0.5° prints as "30.00'".
      _frmperf.drawString(_frmperf.graphics, "FOV " + FormatNumberValue((var_fowx == "" ? 0d : double.Parse(var_fowx, cul)) * 60, "N2") + " x " + FormatNumberValue((var_fowy == "" ? 0d : double.Parse(var_fowy, cul)) * 60, "N2") + "'" , 7, 3, 2, 400, 400, System.Drawing.Color.FromArgb(255,255,255));
     }
    else
     {
      // The radius is half the field in degrees times 80, so a 1° field gives a 40 px circle.
      var_dx = ((var_fow == "" ? 0d : double.Parse(var_fow, cul)) / 2 * (var_scale == "" ? 0d : double.Parse(var_scale, cul))).ToString(cul);
      _frmperf.circle(_frmperf.graphics, (int)(var_cx == "" ? 0d : double.Parse(var_cx, cul)), (int)(var_cy == "" ? 0d : double.Parse(var_cy, cul)), (int)(var_dx == "" ? 0d : double.Parse(var_dx, cul)), System.Drawing.Color.FromArgb(255,0,0), false);
      // Values below 1 are labelled as a reducer and values above 1 as a barlow; for example 0.63
      // gives " with reducer 0.63x". The CompareEqual check then clears the text when var_mu
      // equals "1".
      var_lenstext = ""; if ((var_mu == "" ? 0d : double.Parse(var_mu, cul)) < 1){var_lenstext = " with reducer " + FormatNumberValue(var_mu == "" ? 0d : double.Parse(var_mu, cul), "N2") + "x"; }
      if ((var_mu == "" ? 0d : double.Parse(var_mu, cul)) > 1){var_lenstext = " with barlow " + FormatNumberValue(var_mu == "" ? 0d : double.Parse(var_mu, cul), "N2") + "x"; }
      if (CompareEqual(var_mu, "1")){var_lenstext = "";}
      _frmperf.drawString(_frmperf.graphics, "FOV " + FormatNumberValue(var_fow == "" ? 0d : double.Parse(var_fow, cul), "N2") + "° " + FormatNumberValue(var_oc == "" ? 0d : double.Parse(var_oc, cul), "N0") + "mm " + FormatNumberValue(var_pw == "" ? 0d : double.Parse(var_pw, cul), "N0") + "x" + var_lenstext, 7, 3, 2, 400, 400, System.Drawing.Color.FromArgb(255,255,255));
     }
    // Reached only when drawing succeeds, because an exception jumps to the catch and leaves the
    // menu state unchanged.
    _mnuperf.Enabled = true;
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_drawondsobject");
  return "";
 }
}

 string _cmbteltype_selectionchanged(string var_index,string var_value)
 {string var_imager = "";
try
   {
    _labmark.Left = _imgbuttcd.Left;
    _imgbutted.Visible = true; _imgbuttsd.Visible = true;
    // Indexes above 1 hide both buttons and pass "0". Otherwise var_imager stays empty when
    // _placeorientationimage is called.
    if ((var_index == "" ? 0d : double.Parse(var_index, cul)) > 1){_imgbutted.Visible = false; _imgbuttsd.Visible = false; var_imager = "0"; }
    _placeorientationimage(var_imager);
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_cmbteltype_selectionchanged");
  return "";
 }
}

 string _buttbino4_click()
 {try
   {
    // Divides the lens value by the magnification, multiplies by a DDouble built from 2, and
    // rounds to one decimal place.
    _labbinodisplay.Text = System.Math.Round((double)_numbinolens.Value / (double)_numbinomag.Value * new DDouble(2d), 1).ToString(cul);
    _labbinounit.Text = "Relative Brightness";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_buttbino4_click");
  return "";
 }
}

 string _cmdtransitstop_click()
 {try
   {
    // Stopping the timer re-enables the numeric input.
    _timertransit.Enabled = false; _numtransit.Enabled = true;
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_cmdtransitstop_click");
  return "";
 }
}

 string _txtp_keypress(string var_key)
 {try
   {
    // Every key with a code below 255 is marked handled, so only characters at 255 and above reach
    // the box.
    if (var_key[0] < 255)
     {
      _txtp.handled = true;
     }
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_txtp_keypress");
  return "";
 }
}

 string _numobjfl_valuechanged()
 {try
   {
    _calculateccdfield();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_numobjfl_valuechanged");
  return "";
 }
}

 string _numrh_valuechanged()
 {try
   {
    _computedewpoint();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_numrh_valuechanged");
  return "";
 }
}

 string _imgbuttep_click()
 {string var_imager = "";
try
   {
    _labmark.Left = _imgbuttep.Left;
    var_imager = "1"; _placeorientationimage(var_imager);
    _labimager.Text = " Eyepiece only";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_imgbuttep_click");
  return "";
 }
}

 string _imgbuttcd_click()
 {string var_imager = "";
try
   {
    _labmark.Left = _imgbuttcd.Left;
    var_imager = "0"; _placeorientationimage(var_imager);
    _labimager.Text = " Camera on focal plane";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_imgbuttcd_click");
  return "";
 }
}

 string _cmbaperture_selectionchanged(string var_index,string var_value)
 {string var_item = "", var_aperture = "", var_report = "";
try
   {
    // A null entry in var_apt becomes an empty string, which then builds the file names
    // "aperture/jmm.jpg" and "aperture/smm.gif".
    var_item = var_apt[_cmbaperture.SelectedIndex]; var_aperture = var_item == null ? "" : var_item;
    _frmaperture.drawImage(_frmaperture.graphics, this.Other.GetBitmapFromString("aperture/j"+var_aperture+"mm.jpg"), 8, 25, 113, 130);
    _frmaperture.drawImage(_frmaperture.graphics, this.Other.GetBitmapFromString("aperture/s"+var_aperture+"mm.gif"), 128, 20, 233, 125);
    var_report = "\r\n THEORETICAL PERFORMANCE:\r\n";
   // For an aperture of 100 the lines read: 100/0.63 ≈ 159x, (100/7)² ≈ 204x, 7.5+5*log10(10) =
   // 12.5, and 115.824/100 ≈ 1.16". An empty aperture parses as 0, which gives infinities in
   // double arithmetic rather than an exception.
   var_report += " Maximum magnification: " + FormatNumberValue((var_aperture == "" ? 0d : double.Parse(var_aperture, cul)) / 0.63, "N0") + "x\r\n";    var_report += " Light gathering area: " + FormatNumberValue((var_pi == "" ? 0d : double.Parse(var_pi, cul)) * ((var_aperture == "" ? 0d : double.Parse(var_aperture, cul)) / 2 * new DDouble(2d)) / 100, "N0") + " cm²\r\n";    var_report += " Light gathering power: " + FormatNumberValue((var_aperture == "" ? 0d : double.Parse(var_aperture, cul)) / 7 * ((var_aperture == "" ? 0d : double.Parse(var_aperture, cul)) / 7), "N0") + "x\r\n";    var_report += " Limiting magnitude: " + FormatNumberValue(7.5 + 5 * System.Math.Log10((var_aperture == "" ? 0d : double.Parse(var_aperture, cul)) / 10), "N1") + " mv\r\n";    var_report += " Resolution power: " + FormatNumberValue(115.82400500000001 / (var_aperture == "" ? 0d : double.Parse(var_aperture, cul)), "N2") + "\"\r\n";
    _labap.Text = var_report; var_report = "";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_cmbaperture_selectionchanged");
  return "";
 }
}

 string _mnumfcsaxon_click()
 {try
   {
    _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*saxon*'";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnumfcsaxon_click");
  return "";
 }
}

 string _mnuminimize_click()
 {try
   {
    _hard.ShowTodayScreen();
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnuminimize_click");
  return "";
 }
}

 string _mnuregister_click()
 {string var_z = "";
try
   {
    // The timer is off while the input box is open. It is switched back on only on the failure
    // path below.
    _timerreg.Enabled = bool.Parse("false".ToLower(cul));
    var_z = _input.Show("Please enter your registration key\r\nand press the [OK] button.", "Registration", "", -1, -1);
    // The switch-like loop runs at most once, and every path either breaks or returns. The entered
    // key is compared by exact string equality with var_honyaku.
    bool SEL_0 = false; string SELVAR_0 = var_z; while (true){if (SELVAR_0 == var_honyaku)
SEL_0 = true; else if (SELVAR_0 == "")
SEL_0 = false; else SEL_0 = false;
    // On success the key is written under the current-user root and the menu is disabled. The
    // early return leaves _timerreg switched off.
    if (SEL_0)
     {
      _reg.RootKey(Registry.Registry.rtCurrentUser);
      _reg.SetStringValue(var_regkey, "Owner", var_honyaku);
      MessageBox.Show("The software is now registered. Thank you!", " Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1).ToString(cul);
      _mnuregister.Enabled = bool.Parse("false".ToLower(cul));
      return "";
     }
    SEL_0 = true;
    if (SEL_0)
     {
      // An empty entry, such as a cancelled or blank box, is set to "0" with no message. Any other
      // wrong entry shows an error box.
      if (var_z == "")
      {var_z = "0";
      }
      else
      {MessageBox.Show("Wrong registration key!", " Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1).ToString(cul);
      }
      break;
     }
    break;}_timerreg.Enabled = bool.Parse("true".ToLower(cul));
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnuregister_click");
  return "";
 }
}

 string _mnufilternarrow_click()
 {try
   {
    // Filters the eyepiece table, not the scope table, and does a numeric comparison on its FOV
    // column.
    _tblepc.dataTable.DefaultView.RowFilter = "FOV < 60";
    return "";
   }
 catch (Exception ex)
 {
  ShowError(ex,"_mnufilternarrow_click");
  return "";
 }
}

}
}
