// Replacement for the NotifyIcon library: the program's icon in the system tray, whose click is raised as Click.
// It wraps System.Windows.Forms.NotifyIcon.
using System;
using System.Drawing;

namespace NotifyIconNS
{
    public class NotifyIcon : IDisposable
    {
        private readonly System.Windows.Forms.NotifyIcon trayIcon = new System.Windows.Forms.NotifyIcon();

        public event EventHandler Click;

        public NotifyIcon()
        {
            trayIcon.Click += (sender, e) => { if (Click != null) Click(this, e); };
        }

        public void Show(string iconFile, string text)
        {
            trayIcon.Icon = new Icon(iconFile);
            trayIcon.Text = text;
            trayIcon.Visible = true;
        }

        public void Dispose()
        {
            trayIcon.Dispose();
        }
    }
}
