/*
 * Starts the performance calculation from its button and filters keys typed into the aperture and
 * obstruction boxes, letting through only backspace and characters 43 to 57.
 */
using System;

namespace Dbasic
{
    public partial class b4p
    {
        private string _btncalc_click()
        {
            try
            {
                _calculatevalues();
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_btncalc_click");
                return "";
            }
        }

        private string _txtap_keypress(string var_key)
        {
            try {
                // Backspace (code 8) always passes; any other character outside '+' (43) to '9'
                // (57) is blocked. That range lets through digits, '+', ',', '-', '.' and '/', so
                // '5' (53) is kept and 'a' (97) is dropped.
                if (((int)var_key[0]).ToString(cul) != "8" && (var_key[0] < 43 || var_key[0] > 57)) {
                    _txtap.handled = true;
                }
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_txtap_keypress");
                return "";
            }
        }

        private string _txtobs_keypress(string var_key)
        {
            try {
                if (((int)var_key[0]).ToString(cul) != "8" && (var_key[0] < 43 || var_key[0] > 57)) {
                    _txtobs.handled = true;
                }
                return "";
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "_txtobs_keypress");
                return "";
            }
        }
    }
}
