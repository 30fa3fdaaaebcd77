/*
 * Menu, timer and notification-icon handlers; each returns an empty string and hands any exception
 * to ShowError under its own name, so a failure is reported instead of leaving the event.
 */
using System;
using System.Windows.Forms;

namespace Dbasic
{
    public partial class b4p
    {
        private string _mnuabout_click()
        {
            try
            {
                // The text is set before the screen opens. show() hides the current screen and
                // stacks it, so closing the about screen brings that screen back.
                _lababout.Text = "KOGAKU\r\n\r\nTelescope and optics calculator: the performance of a telescope with an eyepiece or a camera sensor, "
                    + "limiting magnitude, apertures, field of view, image orientation, dew point, exposure, binoculars and CCD matching.\r\n\r\nZalroVia";
                _frmabout.show();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_mnuabout_click");
                return "";
            }
        }

        // an unregistered copy reminds its user, every time the timer started by _registration ticks
        private string _timerreg_tick()
        {
            try
            {
                // Stopping the timer while the modal box is open keeps further ticks from stacking
                // more boxes, since the box's message loop would still deliver them. It restarts
                // only after OK.
                _timerreg.Enabled = false;
                MessageBox.Show("This copy of Kogaku is not registered.\r\nPlease register it: Program > Registration.", " Registration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                _timerreg.Enabled = true;
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_timerreg_tick");
                return "";
            }
        }

        // the notification icon brings the main screen back after Minimize
        private string _ni_click()
        {
            try
            {
                // Normal undoes a minimized state before Activate brings the window to the front.
                _frmmain.WindowState = FormWindowState.Normal;
                _frmmain.Activate();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_ni_click");
                return "";
            }
        }
    }
}
