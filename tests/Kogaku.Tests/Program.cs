using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Kogaku started as Main starts it, on its own STA thread, and worked through its screens as a user would
public sealed class Program : IDisposable
{
    /// <summary>
    /// kogaku.ini and the help pages are looked for beside the program's assembly.
    /// </summary>
    public static readonly string Folder = Path.GetDirectoryName(typeof(Dbasic.b4p).Assembly.Location);
    private readonly Thread thread;
    private readonly Form main;

    // startError: the title of an error that the start shows, answered Yes (continue)
    public Program(bool keepSettings = false, string startError = null)
    {
        // Deleting the settings makes each test start from the defaults. File.Delete does nothing
        // when the file is missing.
        if (!keepSettings) File.Delete(Path.Combine(Folder, "kogaku.ini"));
        thread = new Thread(() => new Dbasic.b4p(new string[0]));
        // Windows Forms needs a single-threaded apartment for its windows and dialogs.
        thread.SetApartmentState(ApartmentState.STA);
        // If the program fails to end, its thread still doesn't keep the test process alive.
        // Dispose fails the test instead.
        thread.IsBackground = true;
        thread.Start();
        if (startError != null)
        {
            // main isn't known yet, so OpenForms is read from this thread. A clash with the UI
            // thread is retried by WaitFor.
            Form error = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == startError && f.Visible && f.IsHandleCreated));
            // The button is found by its text with the mnemonic "&" removed.
            error.Invoke((Action)(() => error.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick()));
        }
        main = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "_frmmain" && f.Visible && f.IsHandleCreated));
    }

    public static T WaitFor<T>(Func<T> found, int seconds = 20) where T : class
    {
        // Polls every 50 ms until the lookup gives something other than null, or the time runs
        // out.
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
        {
            try
            {
                T value = found();
                if (value != null) return value;
            }
            catch (InvalidOperationException) { }
        }
        throw new TimeoutException("not shown in time");
    }

    public T Ui<T>(Func<T> action)
    {
        // Runs on the UI thread and blocks until it returns. An exception there comes back to the
        // caller.
        return (T)main.Invoke(action);
    }

    public void Ui(Action action)
    {
        main.Invoke(action);
    }

    // the screen in front, which must be the named one
    public Form Screen(string name)
    {
        return WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name && f.Visible)));
    }

    // a dialog or message box, by its title
    public Form Dialog(string title, int seconds = 20)
    {
        return WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible)), seconds);
    }

    public T Get<T>(string screen, string name) where T : Control
    {
        Form form = Screen(screen);
        // Child controls are searched too, and the name must be unique on the screen.
        return Ui(() => (T)form.Controls.Find(name, true).Single());
    }

    public string Text(string screen, string name)
    {
        Control control = Get<Control>(screen, name);
        return Ui(() => control.Text);
    }

    public void SetText(string screen, string name, string text)
    {
        Control control = Get<Control>(screen, name);
        Ui(() => control.Text = text);
    }

    public void Click(string screen, string name)
    {
        Button button = Get<Button>(screen, name);
        Run(() => button.PerformClick());
    }

    // a click runs on its own, as a click that opens a dialog returns only when the dialog is closed:
    // this waits until it returns, or until it shows a dialog
    private void Run(Action click)
    {
        ManualResetEvent done = new ManualResetEvent(false);
        // BeginInvoke keeps this thread free when the click enters a dialog's modal loop.
        main.BeginInvoke((Action)(() => { click(); done.Set(); }));
        // done stands in as the non-null result that ends WaitFor.
        WaitFor(() => done.WaitOne(0) || Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible)) ? done : null);
    }

    public void Choose(string screen, string name, int index)
    {
        ComboBox combo = Get<ComboBox>(screen, name);
        Ui(() => combo.SelectedIndex = index);
    }

    public void SetNumber(string screen, string name, decimal value)
    {
        NumericUpDown number = Get<NumericUpDown>(screen, name);
        // The value must lie within the control's Minimum and Maximum, or the setter throws.
        // Setting the value it already has raises no ValueChanged.
        Ui(() => number.Value = value);
    }

    // a menu of the screen's menu bar, by the texts of its path
    public void Menu(string screen, params string[] path)
    {
        MenuItem item = MenuItem(screen, path);
        Run(() => item.PerformClick());
    }

    public MenuItem MenuItem(string screen, params string[] path)
    {
        Form form = Screen(screen);
        return Ui(() =>
        {
            MenuItem item = null;
            // Each text must match exactly one item once "&" and spaces are taken off.
            foreach (string text in path) item = (item == null ? form.Menu.MenuItems : item.MenuItems).Cast<MenuItem>().Single(m => m.Text.Replace("&", "").Trim() == text);
            return item;
        });
    }

    // keys typed into the control: the character messages that the system sends it
    public void Type(string screen, string name, string keys)
    {
        Control control = Get<Control>(screen, name);
        Ui(() =>
        {
            // Each character is handed straight to the control's message handling on the UI
            // thread, so KeyPress handling sees it as typed.
            foreach (char key in keys) Send(control, 0x0102, (IntPtr)key, IntPtr.Zero);   // WM_CHAR
        });
    }

    // a click of the mouse in the middle of the control
    public void ClickMouse(string screen, string name)
    {
        Control control = Get<Control>(screen, name);
        Ui(() =>
        {
            // lParam holds x in the low word and y in the high word.
            IntPtr middle = (IntPtr)((control.Height / 2 << 16) | control.Width / 2);
            // wParam 1 is MK_LBUTTON, the left button held.
            Send(control, 0x0201, (IntPtr)1, middle);   // WM_LBUTTONDOWN
            Send(control, 0x0202, IntPtr.Zero, middle);   // WM_LBUTTONUP
        });
    }

    private static void Send(Control control, int message, IntPtr wParam, IntPtr lParam)
    {
        Message m = Message.Create(control.Handle, message, wParam, lParam);
        control.WindowTarget.OnMessage(ref m);
    }

    // what the screen shows: its back layer, under its controls
    public Bitmap Drawing(string screen)
    {
        Form form = Screen(screen);
        // A copy is returned, so later drawing by the program can't change what a test reads.
        return Ui(() => new Bitmap(((Dbasic.EnhancedControls.CEnhancedForm)form).MyBitmap));
    }

    public void Close(Form dialog)
    {
        Ui(() => dialog.Close());
    }

    // back to the main screen, Program > Exit, and the program ends
    public void Dispose()
    {
        if (thread.IsAlive)
        {
            // Every other visible form is closed first, so Exit is chosen on the main screen with
            // no dialog in front.
            for (Form front; (front = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != main))) != null; ) Close(front);
            MenuItem exit = MenuItem("_frmmain", "Program", "Exit");
            // BeginInvoke means this thread doesn't sit in Invoke while the UI thread shuts down.
            main.BeginInvoke((Action)(() => exit.PerformClick()));
        }
        Assert.True(thread.Join(20000), "the program did not end");
    }
}
