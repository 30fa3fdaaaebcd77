using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;

namespace Dbasic.EnhancedControls
{
    // a file the program keeps open in htStreams
    public interface IStream
    {
        void Close();
    }

    public class CStreamWriter : StreamWriter, IStream
    {
        public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) { }
    }

    public class CStreamReader : StreamReader, IStream
    {
        public CStreamReader(string path, Encoding encoding) : base(path, encoding) { }
    }

    public class CCompareNumbers : IComparer
    {
        public int Compare(object x, object y)
        {
            // Orders by numeric value, so "9" comes before "10", unlike string order; a value that
            // is not an invariant number throws FormatException.
            return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
        }
    }

    // a control whose events call the subs of htSubs
    public interface IEnhancedControl
    {
        void AddRunTimeEvent(string eventName, string subName);
    }

    // runs the subs of htSubs for the controls and the library objects
    public class CEnhancedObject
    {
        private readonly b4p b4p;
        // the events joined at run time: "<object>_<event>" -> sub
        public Hashtable htShemotAzamim = new Hashtable();

        public CEnhancedObject(b4p b4p)
        {
            this.b4p = b4p;
        }

        // joins the .NET event eventName (any case) of obj to the sub subName
        public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
        {
            // GetEvent gives null for an unknown event name, so the next line throws and nothing
            // is recorded.
            EventInfo ev = obj.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // Handle must fit the event's handler type, or CreateDelegate throws
            // ArgumentException; events with other argument types cannot be joined.
            ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, new SubCall(b4p, subName), "Handle"));
            // Joining the same pair again adds a second handler, while this entry is just
            // overwritten.
            htShemotAzamim[name + "_" + eventName] = subName;
        }

        // calls the sub registered under that name, when there is one
        public static string Run(b4p b4p, string subName, params object[] args)
        {
            Delegate sub = b4p.htSubs[subName] as Delegate;
            // A missing key, or an entry that is not a delegate, gives "". The number of args must
            // fit the sub's shape, or DynamicInvoke throws.
            return sub == null ? "" : (string)sub.DynamicInvoke(args);
        }

        // joins each of the control's events that has a sub named <control>_<event>
        public static void Join(b4p b4p, IEnhancedControl control, string name, params string[] events)
        {
            foreach (string ev in events)
            {
                // Only events that have a sub are joined, so the others stay silent.
                if (b4p.htSubs.ContainsKey(name + "_" + ev)) control.AddRunTimeEvent(ev, name + "_" + ev);
            }
        }

        private class SubCall
        {
            private readonly b4p b4p;
            private readonly string subName;

            public SubCall(b4p b4p, string subName)
            {
                this.b4p = b4p;
                this.subName = subName;
            }

            public void Handle(object sender, EventArgs e)
            {
                // sender and e are dropped, so the sub is called with no arguments and must have
                // the del0 shape.
                Run(b4p, subName);
            }
        }
    }

    public class Other
    {
        private readonly b4p b4p;

        public Other(b4p b4p)
        {
            this.b4p = b4p;
        }

        // an image file of the program folder; the path may use '\' or '/'
        public Bitmap GetBitmapFromString(string file)
        {
            // If file is rooted, Path.Combine ignores b4pdir.
            using (Image image = Image.FromFile(Path.Combine(b4p.b4pdir, LocalPath(file))))
            {
                // The copy lets the using dispose the file image, so the file is not left locked.
                return new Bitmap(image);
            }
        }

        public Bitmap GetBitmapFromString(Bitmap bitmap)
        {
            return new Bitmap(bitmap);
        }

        public Bitmap GetBitmapFromResource(string name)
        {
            // An unknown resource name gives a null stream.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        // starts the program, or opens the file with the system's handler when there is no program
        public void Shell(string program, string args)
        {
            // An empty program opens args with the file's handler. On Unix this goes through
            // xdg-open with the quoted path.
            if (program != "") Process.Start(program, args);
            else if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + LocalPath(args) + "\"");
            else Process.Start(new ProcessStartInfo(args) { UseShellExecute = true });
        }

        public string GetStringFromObject(object value)
        {
            return value == null ? "" : value.ToString();
        }

        private static string LocalPath(string path)
        {
            // The path "images\reducer.gif" becomes "images/reducer.gif" on Unix and
            // "images\reducer.gif" on Windows.
            return path.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
