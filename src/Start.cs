/*
 * Starts the program and handles the main screen's life cycle. _app_start builds the helper
 * objects, loads the data tables and settings, then shows the main screen. As the first screen
 * shown, the main screen becomes mainForm. Its show sub syncs the CCD button, and its close sub
 * saves the settings only when something changed.
 */
using System;
using System.IO;

namespace Dbasic
{
    public partial class b4p
    {
        private string _app_start()
        {
            try
            {
                _ni = new NotifyIconNS.NotifyIcon();
                _reg = new Registry.Registry();
                _hard = new System.Hardware();
                _input = new ControlsExDevice.InputBox();
                // The icon is listed in htControls under the name that AddRuntimeEvent receives on
                // the next line.
                htControls.Add("_ni", _ni);
                AddRuntimeEvent("_ni", "Click", "_ni_click");
                _ni.Show(Path.Combine(b4pdir, icon), "Kogaku");
                _reg.RootKey(Registry.Registry.rtCurrentUser);
                _loaddata();
                _loadinifile();
                _registration();
                _registerpath();
                // The main screen is shown last, after the combos are filled.
                _frmmain.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_app_start");
                return "";
            }
        }

        private string _frmmain_show()
        {
            try
            {
                // Index 0 is the eyepiece entry, so only a sensor enables the button.
                var_ccdcam = (_cmbcam.SelectedIndex > 0).ToString(cul).ToLower(cul);
                _btnccd.Enabled = bool.Parse(var_ccdcam);
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmmain_show");
                return "";
            }
        }

        private string _frmmain_close()
        {
            try
            {
                // This sub runs from close() before CloseProgram.
                if (var_changes.ToLower(cul) == "true") {
                    _saveinifile();
                }
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_frmmain_close");
                return "";
            }
        }

        private string _mnuexit_click()
        {
            try
            {
                _frmmain.close();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnuexit_click");
                return "";
            }
        }
    }
}
