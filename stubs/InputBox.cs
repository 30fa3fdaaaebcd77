// Replacement for the InputBox of the ControlsExDevice library: a small dialog that asks for one line of text.
using System.Drawing;
using System.Windows.Forms;

namespace ControlsExDevice
{
    public class InputBox
    {
        // the typed text, "" on Cancel; x and y place the dialog, -1 centres it
        public string Show(string prompt, string title, string defaultText, int x, int y)
        {
            using (Form dialog = new Form())
            {
                Label label = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(260, 40) };
                TextBox text = new TextBox { Name = "text", Text = defaultText, Location = new Point(10, 55), Width = 260 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 85) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 85) };
                dialog.Text = title;
                dialog.ClientSize = new Size(280, 120);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = x < 0 || y < 0 ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
                dialog.Location = new Point(x, y);
                dialog.Controls.AddRange(new Control[] { label, text, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                return dialog.ShowDialog() == DialogResult.OK ? text.Text : "";
            }
        }
    }
}
