/*
 * Runtime controls that wrap the Windows Forms classes for the program's subs. Each takes the
 * shared b4p object, exposes its name, and hands its events to CEnhancedObject under that name.
 * CEnhancedForm keeps a stack of screens in b4p.alFormsDisplayOrder: show() hides the current
 * screen and stacks it, close() brings back the previous one, and closing the first screen shown
 * ends the program. Forms also carry two drawing layers; the drawing methods change a layer and
 * then invalidate, so OnPaintBackground repaints it. Labels and buttons share one text-drawing
 * routine, and the table reads CSV files into a DataTable shown through a filterable view.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
    // a screen: its back layer (graphics, MyBitmap) and fore layer (foreGraphics) are painted under its controls
    public class CEnhancedForm : Form
    {
        private readonly b4p b4p;
        /// <summary>
        /// Fore layer: it starts filled with b4p.foreBrush. When painted, its pixels of
        /// b4p.transColor are left out, so the back layer shows through.
        /// </summary>
        private readonly Bitmap foreBitmap;
        /// <summary>
        /// Back layer, drawn into through graphics and painted first.
        /// </summary>
        public Bitmap MyBitmap;
        public Graphics graphics;
        public Graphics foreGraphics;

        public CEnhancedForm(b4p b4p)
        {
            this.b4p = b4p;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.Manual;
            // The client area and both layers share the screen size, so bitmap pixels map one to
            // one onto the client area.
            ClientSize = new Size(b4p.screenX, b4p.screenY);
            MyBitmap = new Bitmap(b4p.screenX, b4p.screenY);
            foreBitmap = new Bitmap(b4p.screenX, b4p.screenY);
            graphics = Graphics.FromImage(MyBitmap);
            foreGraphics = Graphics.FromImage(foreBitmap);
            foreGraphics.FillRectangle(b4p.foreBrush, 0, 0, b4p.screenX, b4p.screenY);
        }

        public string name { get { return Name; } set { Name = value; } }

        // the window's close box closes the screen as close() does
        public void AddEvents()
        {
            // Cancelling keeps the window alive so it can be shown again. The close goes through
            // only while b4p.quitFlag is set.
            FormClosing += (sender, e) =>
            {
                if (b4p.quitFlag) return;
                e.Cancel = true;
                close();
            };
        }

        public void show()
        {
            // Showing the screen that is already shown just shows it again and reruns its _show
            // sub.
            if (b4p.shownForm != this)
            {
                // Example: the first screen shown becomes mainForm. Showing another screen then
                // stacks the first, hides it and puts the new screen at its position.
                if (b4p.shownForm == null) b4p.mainForm = this;
                else
                {
                    Location = b4p.shownForm.Location;
                    b4p.alFormsDisplayOrder.Add(b4p.shownForm);
                    b4p.shownForm.Hide();
                }
                b4p.shownForm = this;
            }
            Show();
            // The sub named after the screen plus _show runs once the screen is visible.
            CEnhancedObject.Run(b4p, name + "_show");
        }

        // the screen shown before this one comes back; closing the first screen ends the program
        public void close()
        {
            // The _close sub runs first, so for mainForm it runs before the program ends.
            CEnhancedObject.Run(b4p, name + "_close");
            if (this == b4p.mainForm)
            {
                b4p.CloseProgram();
                return;
            }
            Hide();
            // Only the shown screen pops the stack.
            if (b4p.shownForm != this) return;
            // Pops the screen this one was shown over. That screen takes this one's position, so
            // the window seems to stay in place.
            CEnhancedForm previous = (CEnhancedForm)b4p.alFormsDisplayOrder[b4p.alFormsDisplayOrder.Count - 1];
            b4p.alFormsDisplayOrder.RemoveAt(b4p.alFormsDisplayOrder.Count - 1);
            b4p.shownForm = previous;
            previous.Location = Location;
            previous.Show();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Replaces the default background fill: the back layer first, then the fore layer with
            // transColor keyed out, both under the controls.
            e.Graphics.DrawImage(MyBitmap, 0, 0, MyBitmap.Width, MyBitmap.Height);
            using (ImageAttributes transparent = new ImageAttributes())
            {
                transparent.SetColorKey(b4p.transColor, b4p.transColor);
                e.Graphics.DrawImage(foreBitmap, new Rectangle(0, 0, foreBitmap.Width, foreBitmap.Height), 0, 0, foreBitmap.Width, foreBitmap.Height, GraphicsUnit.Pixel, transparent);
            }
        }

        // at its natural size
        public void drawImage(Graphics g, Bitmap bitmap, int x, int y)
        {
            // Right and bottom come from the bitmap's size: a 40x30 bitmap at (10, 5) fills the
            // box from 10,5 to 50,35.
            drawImage(g, bitmap, x, y, x + bitmap.Width, y + bitmap.Height);
        }

        // stretched into the box
        public void drawImage(Graphics g, Bitmap bitmap, int left, int top, int right, int bottom)
        {
            g.DrawImage(bitmap, new Rectangle(left, top, right - left, bottom - top));
            // Invalidate makes the form repaint so the changed layer appears; each drawing method
            // ends with it.
            Invalidate();
        }

        // a line, or the rectangle of its two corners when box, filled when fill
        public void line(Graphics g, int x1, int y1, int x2, int y2, Color color, bool box, bool fill)
        {
            // Corners may come in any order: (50, 40) and (10, 20) give a box from 10,20 to 50,40,
            // 40 wide and 20 high.
            Rectangle rectangle = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
            using (Pen pen = new Pen(color))
            using (SolidBrush brush = new SolidBrush(color))
            {
                if (!box) g.DrawLine(pen, x1, y1, x2, y2);
                else if (fill) g.FillRectangle(brush, rectangle);
                else g.DrawRectangle(pen, rectangle);
            }
            Invalidate();
        }

        public void circle(Graphics g, int x, int y, int r, Color color, bool fill)
        {
            using (Pen pen = new Pen(color))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // x, y is the centre: x 100, y 50 and r 10 give the bounding box at 90,40, 20 by
                // 20.
                if (fill) g.FillEllipse(brush, x - r, y - r, 2 * r, 2 * r);
                else g.DrawEllipse(pen, x - r, y - r, 2 * r, 2 * r);
            }
            Invalidate();
        }

        public void drawString(Graphics g, string text, double size, int x1, int y1, int x2, int y2, Color color)
        {
            // The text uses the form's font family at the given size and wraps inside the box from
            // x1,y1 to x2,y2.
            using (Font font = new Font(Font.FontFamily, (float)size))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, new RectangleF(x1, y1, x2 - x1, y2 - y1));
            }
            Invalidate();
        }
    }

    public class CEnhancedLabel : Label
    {
        /// <summary>
        /// The b4p argument is not kept, and no events are joined for a label.
        /// </summary>
        public CEnhancedLabel(b4p b4p) { }

        public string name { get { return Name; } set { Name = value; } }

        // its text drawn here, whole lines only as on Windows, but the first line always: Mono leaves out a line
        // taller than the label
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle room = ClientRectangle;
            // Example: a label 10 pixels high with a 13-pixel font gets a 13-pixel room, so its
            // first line still shows.
            room.Height = Math.Max(room.Height, Font.Height);
            DrawText(this, e.Graphics, room, TextFormatFlags.TextBoxControl);
        }

        // the control's text in its own font and colour, clipped to the control; lines break between words only,
        // as on Windows, where Mono would also break a word, or after leading spaces, that is wider than the control
        internal static void DrawText(Control control, Graphics g, Rectangle room, TextFormatFlags format)
        {
            // Words break only when the trimmed text has an inner space: "Focal length" may wrap,
            // while "1200mm" stays on one line. HidePrefix keeps an & from underlining the letter
            // after it.
            format |= TextFormatFlags.HidePrefix | (control.Text.Trim().IndexOf(' ') >= 0 ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            // A disabled control is drawn with the etched disabled look against its BackColor
            // instead of in its ForeColor.
            if (control.Enabled) TextRenderer.DrawText(g, control.Text, control.Font, room, control.ForeColor, format);
            else ControlPaint.DrawStringDisabled(g, control.Text, control.Font, control.BackColor, room, format);
        }
    }

    public class CEnhancedButton : Button, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedButton(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public void AddEvents()
        {
            // The click event goes to CEnhancedObject.Join under the control's name; the other
            // joining controls pass their own event name the same way.
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            // Events named at run time are wired through the shared b4p.CEnhancedObject instance.
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }

        // its face and its text drawn here: Mono leaves out a caption taller than the room inside its border
        protected override void OnPaint(PaintEventArgs e)
        {
            // The face is sunken while the button holds the mouse capture, as during a press, and
            // raised otherwise.
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Capture ? Border3DStyle.Sunken : Border3DStyle.Raised);
            // The focus rectangle sits 3 pixels inside the border.
            if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(ClientRectangle, -3, -3));
            // The caption is centred both ways and wraps by the same rule as labels.
            CEnhancedLabel.DrawText(this, e.Graphics, ClientRectangle, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    // a button drawn from its image, with its text over it
    public class CEnhancedImageButton : Button, IEnhancedControl
    {
        private readonly b4p b4p;
        private Bitmap bitmap;
        private bool transparent;
        /// <summary>
        /// Only cStretchImage and cCenterImage change the drawing; any other value draws the image
        /// at its own size from the top-left corner.
        /// </summary>
        public string imageMode = "cNormalImage";

        public CEnhancedImageButton(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public Bitmap MyBitmap
        {
            get { return bitmap; }
            // Invalidate repaints the button with the new image.
            set { bitmap = value; Invalidate(); }
        }

        // the screen shows through where the button has no image
        public bool Transparent
        {
            get { return transparent; }
            // Setting false leaves BackColor as it is.
            set { transparent = value; if (value) BackColor = Color.Transparent; }
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (bitmap != null)
            {
                // Centring example: a 100x40 button with a 60x20 image draws it at (20, 10). A
                // larger image gets negative offsets and is clipped.
                if (imageMode == "cStretchImage") e.Graphics.DrawImage(bitmap, ClientRectangle);
                else if (imageMode == "cCenterImage") e.Graphics.DrawImage(bitmap, (Width - bitmap.Width) / 2, (Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);
                else e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
            using (StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The text is drawn after the image so it lies on top, centred both ways.
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, centered);
            }
        }
    }

    public class CEnhancedImage : PictureBox, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedImage(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public Bitmap MyBitmap
        {
            get { return (Bitmap)Image; }
            set { Image = value; }
        }

        public string MyImageMode
        {
            // Takes the same mode names as the image button and maps them to PictureBoxSizeMode;
            // any other value gives Normal. The property can only be set.
            set { SizeMode = value == "cStretchImage" ? PictureBoxSizeMode.StretchImage : value == "cCenterImage" ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; }
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    public class CEnhancedCheckBox : CheckBox, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedCheckBox(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    public class CEnhancedPanel : Panel, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedPanel(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    // a key press calls _x_keypress(key); the key is dropped when the sub sets handled
    public class CEnhancedTextBox : TextBox, IEnhancedControl
    {
        private readonly b4p b4p;
        public bool handled;

        public CEnhancedTextBox(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public bool multiline
        {
            get { return Multiline; }
            // A multi-line box gets a vertical scroll bar and a single-line one gets none.
            set { Multiline = value; ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "keypress");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            // Only keypress is wired here; other events go to the shared CEnhancedObject.
            if (eventName != "keypress")
            {
                b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
                return;
            }
            KeyPress += (sender, e) =>
            {
                // Reset before every key so a drop chosen for one key does not carry over to the
                // next. The sub receives the key as a one-character string.
                handled = false;
                CEnhancedObject.Run(b4p, subName, e.KeyChar.ToString());
                e.Handled = handled;
            };
        }
    }

    // a drop-down list; a new selection calls _x_selectionchanged(index, value)
    public class CEnhancedCombo : ComboBox, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedCombo(b4p b4p)
        {
            this.b4p = b4p;
            // DropDownList lets the user only pick an item, not type one.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public string name { get { return Name; } set { Name = value; } }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "selectionchanged");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            if (eventName != "selectionchanged")
            {
                b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
                return;
            }
            SelectedIndexChanged += (sender, e) =>
            {
                // Index -1, as when the selection is cleared, calls no sub. The index is formatted
                // with b4p.cul so the sub can parse it back with the same culture.
                if (SelectedIndex >= 0) CEnhancedObject.Run(b4p, subName, SelectedIndex.ToString(b4p.cul), SelectedItem.ToString());
            };
        }
    }

    public class CEnhancedNumUpDown : NumericUpDown, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedNumUpDown(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "valuechanged");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    public class CEnhancedTimer : Timer, IEnhancedControl
    {
        private readonly b4p b4p;
        /// <summary>
        /// A plain field, because a Timer is a component without a Name property.
        /// </summary>
        public string name;

        public CEnhancedTimer(b4p b4p)
        {
            this.b4p = b4p;
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "tick");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    public class CEnhancedMenu : MenuItem, IEnhancedControl
    {
        private readonly b4p b4p;

        public CEnhancedMenu(b4p b4p)
        {
            this.b4p = b4p;
        }

        public string name { get { return Name; } set { Name = value; } }

        // into the menu bar of the named screen, or under the named menu
        public void AddToObject(string parent)
        {
            // The parent is looked up by name; an entry that is neither a CEnhancedForm nor a
            // MenuItem makes the cast throw.
            object owner = b4p.htControls[parent];
            if (owner is CEnhancedForm)
            {
                CEnhancedForm form = (CEnhancedForm)owner;
                // The first menu added to a screen creates its menu bar.
                if (form.Menu == null) form.Menu = new MainMenu();
                form.Menu.MenuItems.Add(this);
                // ClientSize is set back to the screen size after the bar is added, so the area
                // below the menu matches the layer bitmaps.
                form.ClientSize = new Size(b4p.screenX, b4p.screenY);
            }
            else ((MenuItem)owner).MenuItems.Add(this);
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }

    // a grid that shows dataTable through its DefaultView, so that a RowFilter narrows what is shown and selected
    public class CEnhancedTable : DataGrid, IEnhancedControl
    {
        private readonly b4p b4p;
        public DataTable dataTable;

        public CEnhancedTable(b4p b4p, string name)
        {
            this.b4p = b4p;
            // The table and the style share a name, because a DataGrid applies the table style
            // whose MappingName matches the bound table's name.
            dataTable = new DataTable(name);
            TableStyles.Add(new DataGridTableStyle { MappingName = name });
            // Binding DefaultView rather than the table lets a RowFilter narrow what the grid
            // shows.
            DataSource = dataTable.DefaultView;
        }

        public string name { get { return Name; } set { Name = value; } }

        public Color propColor
        {
            get { return TableStyles[0].BackColor; }
            // The style's BackColor colours the rows; BackgroundColor colours the grid area beyond
            // them.
            set { TableStyles[0].BackColor = value; BackgroundColor = value; }
        }

        // the cell's text at that row of the view (of the table, when not filtered)
        public string GetCell(string column, int row, bool filtered)
        {
            // Filtered indices count visible rows in view order: with table row 0 filtered out,
            // view row 0 is table row 1. Convert.ToString with b4p.cul formats numbers in that
            // culture.
            return Convert.ToString(filtered ? dataTable.DefaultView[row][column] : dataTable.Rows[row][column], b4p.cul);
        }

        // the first line names the columns; a column whose every value is a number holds numbers
        public void LoadCSV(string file, string separator)
        {
            // Only the first character of separator splits lines, and no quoting is handled. An
            // empty file throws on lines[0].
            string[] lines = File.ReadAllLines(file);
            string[] headers = lines[0].Split(separator[0]);
            dataTable.Rows.Clear();
            dataTable.Columns.Clear();
            // Styles are cleared along with the columns, so the grid shows only the new file's
            // columns.
            TableStyles[0].GridColumnStyles.Clear();
            for (int c = 0; c < headers.Length; c++)
            {
                bool numbers = true;
                double number;
                // Example: cells 80, 102 and 150 make a double column, while one cell that fails
                // to parse, such as an empty one, makes it a string column. A file with only a
                // header line makes every column double.
                for (int r = 1; r < lines.Length; r++) numbers &= double.TryParse(lines[r].Split(separator[0])[c], System.Globalization.NumberStyles.Float, b4p.cul, out number);
                dataTable.Columns.Add(headers[c], numbers ? typeof(double) : typeof(string));
                TableStyles[0].GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = headers[c], HeaderText = headers[c] });
            }
            for (int r = 1; r < lines.Length; r++)
            {
                string[] cells = lines[r].Split(separator[0]);
                DataRow row = dataTable.NewRow();
                // Every line needs at least as many cells as there are headers, or the indexing
                // throws; extra cells are dropped.
                for (int c = 0; c < headers.Length; c++) row[c] = dataTable.Columns[c].DataType == typeof(double) ? (object)double.Parse(cells[c], b4p.cul) : cells[c];
                dataTable.Rows.Add(row);
            }
        }

        public void AddEvents()
        {
            CEnhancedObject.Join(b4p, this, name, "click");
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
        }
    }
}
