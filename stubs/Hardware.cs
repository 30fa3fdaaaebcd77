// Stand-in for the handheld's device functions (Basic4ppc Hardware library): a desktop has no backlight
// to force on, and its Today screen is the desktop, so ShowTodayScreen minimizes the program's windows.
using System.Windows.Forms;

namespace System
{
    public class Hardware
    {
        public void BackLightOn() { }

        public void BackLightNormal() { }

        public void ShowTodayScreen()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible) form.WindowState = FormWindowState.Minimized;
            }
        }
    }
}
