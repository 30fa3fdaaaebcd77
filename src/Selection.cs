/*
 * Loads the telescope, eyepiece, sensor and binocular tables from the data folder under b4pdir. It
 * fills the camera list with an eyepiece entry followed by the sensor names, and the binocular
 * list with the binocular names, both taken from each table's first column. A camera choice
 * enables the CCD button and marks the settings as changed. The filter menus set a RowFilter on
 * the eyepiece or telescope view, which narrows what those grids show and what GetCell reads as
 * filtered.
 */
using System;
using System.IO;

namespace Dbasic
{
    public partial class b4p
    {
        private string _loaddata()
        {
            string si = "";
            try
            {
                // A missing file or malformed line throws and is reported by ShowError, and the
                // loads after it are skipped.
                _tblsco.LoadCSV(Path.Combine(b4pdir, "data", "telescopes.csv"), ",");
                _tblepc.LoadCSV(Path.Combine(b4pdir, "data", "eyepieces.csv"), ",");
                _tblccd.LoadCSV(Path.Combine(b4pdir, "data", "sensors.csv"), ",");
                _tblbin.LoadCSV(Path.Combine(b4pdir, "data", "binoculars.csv"), ",");
                _cmbcam.Items.Clear();
                _cmbcam.Items.Add("Eyepiece"); // item i > 0 is the sensor of row i - 1
                // si counts as text: each pass parses it and writes back the next number, so the
                // loop reads view rows 0 to Count - 1 and adds each row's first-column text. With
                // three sensors it adds rows 0, 1 and 2; with none it adds nothing.
                for (si = "0"; (int.Parse(si) <= (_tblccd.dataTable.DefaultView.Count - 1)); si = (si == "" ? 0 : Double.Parse(si, cul) + 1).ToString(cul)) {
                    _cmbcam.Items.Add(_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[0].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true));
                }
                // Binocular names fill _cmbbino the same way but with no leading entry, so its
                // index is the row itself.
                _cmbbino.Items.Clear();
                for (si = "0"; (int.Parse(si) <= (_tblbin.dataTable.DefaultView.Count - 1)); si = (si == "" ? 0 : Double.Parse(si, cul) + 1).ToString(cul)) {
                    _cmbbino.Items.Add(_tblbin.GetCell(_tblbin.TableStyles[0].GridColumnStyles[0].MappingName, (int)(si == "" ? 0 : Double.Parse(si, cul)), true));
                }
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_loaddata");
                return "";
            }
        }

        private string _cmbcam_selectionchanged(string var_index, string var_value)
        {
            try
            {
                // An empty index counts as 0. Index 2 gives "true", which enables the button, and
                // stands for sensor row 1.
                var_ccdcam = ((var_index == "" ? 0d : double.Parse(var_index, cul)) > 0).ToString(cul).ToLower(cul);
                _btnccd.Enabled = bool.Parse(var_ccdcam);
                // Marks the settings as changed so _frmmain_close writes them.
                var_changes = "true";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_cmbcam_selectionchanged");
                return "";
            }
        }

        private string _cmdcanceleyepiece_click()
        {
            try
            {
                // close() hides this screen and brings back the one it was shown over.
                _frmselecteyepiece.close();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_cmdcanceleyepiece_click");
                return "";
            }
        }

        private string _mnufilterwide_click()
        {
            try
            {
                // Each filter replaces any earlier RowFilter on the eyepiece view rather than
                // narrowing it further. An expression naming a missing column throws and is
                // reported.
                _tblepc.dataTable.DefaultView.RowFilter = "FOV >= 60";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilterwide_click");
                return "";
            }
        }

        private string _mnufilter2inch_click()
        {
            try
            {
                // If LoadCSV typed Barrel as double, this comparison is numeric.
                _tblepc.dataTable.DefaultView.RowFilter = "Barrel = 2";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilter2inch_click");
                return "";
            }
        }

        private string _mnufilter125_click()
        {
            try
            {
                _tblepc.dataTable.DefaultView.RowFilter = "Barrel = 1.25";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilter125_click");
                return "";
            }
        }

        private string _mnufilterklevstov_click()
        {
            try
            {
                // With * at both ends, LIKE matches the text anywhere in the Type column. These
                // telescope filters act on _tblsco and also replace the previous filter.
                _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Klev*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufilterklevstov_click");
                return "";
            }
        }

        private string _mnufiltermaktsutov_click()
        {
            try
            {
                _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Mak*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnufiltermaktsutov_click");
                return "";
            }
        }

        private string _mnumfckasai_click()
        {
            try
            {
                // The lower-case pattern still matches mixed-case names, because DataTable
                // comparisons ignore case unless CaseSensitive is set.
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*kasai*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumfckasai_click");
                return "";
            }
        }

        private string _mnumfcorion_click()
        {
            try
            {
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*orion*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumfcorion_click");
                return "";
            }
        }

        private string _mnumfctmb_click()
        {
            try
            {
                _tblsco.dataTable.DefaultView.RowFilter = "TELESCOPE LIKE '*tmb*'";
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnumfctmb_click");
                return "";
            }
        }
    }
}
