/*
 * Hosts a forms program: the constructor keeps the arguments, builds helper objects and formats,
 * then calls initializeApplication, initialize, _globals and _app_start in that order, and finally
 * runs a message loop on whatever form _app_start left in shownForm. Controls are kept by name in
 * htControls and streams in htStreams. ShowError and CloseProgram walk these tables to pause
 * timers or tear everything down, and both use quitFlag. Program values live in string var_ fields
 * and are parsed with cul when a calculation needs them. The shown handlers wrap their work in
 * try/catch, report failures through ShowError under their own name, and return "".
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using System.Text;
using ControlsExDevice;
// *** Screen: frmabout (p:Portrait)
// *** Screen: frmselecteyepiece (p:Portrait)
// *** Screen: frmselectscope (p:Portrait)
// *** Screen: frmaperture (p:Portrait)
// *** Screen: frmreallimmag (p:Portrait)
// *** Screen: frmccdobjective (p:Portrait)
// *** Screen: frmsimulate (p:Portrait)
// *** Screen: frmbino (p:Portrait)
// *** Screen: frmccdfacts (p:Portrait)
// *** Screen: frmtransit (p:Portrait)
// *** Screen: frmbasics (p:Portrait)
// *** Screen: frmorientation (p:Portrait)
// *** Screen: frmccdmatch (p:Portrait)
// *** Screen: frmmain (p:Portrait)
using Registry;
using FormLib;
// *** Screen: frmperf (p:Portrait)


namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// ShowError closes this form when the user declines to continue. CloseProgram skips it
        /// when it closes forms and leaves it to Application.ExitThread, so it may stay null if no
        /// main form is set.
        /// </summary>
        public CEnhancedForm mainForm = null;
        /// <summary>
        /// The form passed to Application.Run at the end of the constructor; if it is still null
        /// after _app_start, no message loop starts and the program ends. CloseProgram sets it back
        /// to null.
        /// </summary>
        public CEnhancedForm shownForm = null;
        public Color transColor = Color.Violet;
        public SolidBrush foreBrush = new SolidBrush(Color.Violet);
        /// <summary>
        /// The field has the same name as its type. It is created first in the constructor, so
        /// AddRuntimeEvent and CloseProgram can rely on it once construction has got past that
        /// line.
        /// </summary>
        public CEnhancedObject CEnhancedObject = null;
        /// <summary>
        /// This comparer and the next two are built in initializeApplication; the first two use the
        /// culture held in cul.
        /// </summary>
        public CaseInsensitiveComparer caseNotCompare;
        public Comparer caseCompare;
        public CCompareNumbers numbersCompare;
        private Other Other;
        /// <summary>
        /// Set by ShowError when the user answers No and by CloseProgram. Once it is true,
        /// ShowError returns true at once and shows no dialog.
        /// </summary>
        public bool quitFlag = false;
        /// <summary>
        /// Set in the constructor to month/day/year with four-digit years, so 5 March of year 2021
        /// reads 03/05/2021; timeFormat is a 24-hour hour:minute pattern.
        /// </summary>
        public string dateFormat;
        public string timeFormat;
        public Hashtable htSubs = new Hashtable();
        /// <summary>
        /// Maps control names to control objects. AddRuntimeEvent looks controls up here, ShowError
        /// scans it for running timers, and CloseProgram closes, disables and disposes every entry
        /// before clearing it.
        /// </summary>
        public Hashtable htControls = new Hashtable();
        Random rnd = new Random();
        /// <summary>
        /// The thread that ran the constructor, which is also the thread that enters
        /// Application.Run.
        /// </summary>
        public Thread tdRunning;
        /// <summary>
        /// The folder of the running assembly; the constructor and initializeApplication both
        /// assign the same value.
        /// </summary>
        public string b4pdir;
        private string[] var_args;
        public Exception lastError;
        private string cPPC;
        public ASCIIEncoding ae = new ASCIIEncoding();
        public string sender = "";
        /// <summary>
        /// CloseProgram casts every value to IStream before closing it, so only IStream objects may
        /// be stored here.
        /// </summary>
        public Hashtable htStreams = new Hashtable();
        private string[] localVars = null;

        //Assembly Build: frmabout

        private CEnhancedForm _frmabout = null;
        private CEnhancedLabel _lababout = null;
        //Assembly Build: frmselecteyepiece

        private CEnhancedForm _frmselecteyepiece = null;
        private CEnhancedImageButton _imagebutton36 = null;
        private CEnhancedButton _cmdcanceleyepiece = null;
        private CEnhancedButton _cmdselecteyepiece = null;
        private CEnhancedTable _tblepc = null;
        private CEnhancedMenu _mnuepcfilters = null;
        private CEnhancedMenu _mnufilternarrow = null;
        private CEnhancedMenu _mnufilterwide = null;
        private CEnhancedMenu _mnufilter2inch = null;
        private CEnhancedMenu _mnufilter125 = null;
        private CEnhancedMenu _mnufilterreseteyepieces = null;
        //Assembly Build: frmselectscope

        private CEnhancedForm _frmselectscope = null;
        private CEnhancedImageButton _imagebutton37 = null;
        private CEnhancedButton _cmdcancelscope = null;
        private CEnhancedButton _cmdselectscope = null;
        private CEnhancedTable _tblsco = null;
        private CEnhancedMenu _mnufiltersco = null;
        private CEnhancedMenu _mnufilterastrograph = null;
        private CEnhancedMenu _mnufilterdallkirkham = null;
        private CEnhancedMenu _mnufilterdobsonian = null;
        private CEnhancedMenu _mnufilterklevstov = null;
        private CEnhancedMenu _mnufiltermaktsutov = null;
        private CEnhancedMenu _mnufilternewton = null;
        private CEnhancedMenu _mnufilterrefractor = null;
        private CEnhancedMenu _mnufilterrc = null;
        private CEnhancedMenu _mnufiltercassegrain = null;
        private CEnhancedMenu _mnumanufacturerscopes = null;
        private CEnhancedMenu _mnumfccelestron = null;
        private CEnhancedMenu _mnumfckasai = null;
        private CEnhancedMenu _mnumfckenko = null;
        private CEnhancedMenu _mnumfcmeade = null;
        private CEnhancedMenu _mnumfcorion = null;
        private CEnhancedMenu _mnumfcsaxon = null;
        private CEnhancedMenu _mnumfctakahashi = null;
        private CEnhancedMenu _mnumfctelevue = null;
        private CEnhancedMenu _mnumfctmb = null;
        private CEnhancedMenu _mnumfcvixen = null;
        private CEnhancedMenu _mnufilterresetscopes = null;
        //Assembly Build: frmaperture

        private CEnhancedForm _frmaperture = null;
        private CEnhancedImageButton _imagebutton40 = null;
        private CEnhancedLabel _labap = null;
        private CEnhancedCombo _cmbaperture = null;
        //Assembly Build: frmreallimmag

        private CEnhancedForm _frmreallimmag = null;
        private CEnhancedImageButton _imagebutton45 = null;
        private CEnhancedLabel _label38 = null;
        private CEnhancedLabel _label40 = null;
        private CEnhancedLabel _labtheoretic = null;
        private CEnhancedLabel _labrealistic = null;
        private CEnhancedLabel _label36 = null;
        private CEnhancedLabel _label35 = null;
        private CEnhancedLabel _label34 = null;
        private CEnhancedLabel _label33 = null;
        private CEnhancedLabel _label32 = null;
        private CEnhancedNumUpDown _numrealobstruction = null;
        private CEnhancedNumUpDown _numrealtransmittance = null;
        private CEnhancedNumUpDown _numrealvisibility = null;
        private CEnhancedNumUpDown _numrealpupil = null;
        private CEnhancedNumUpDown _numrealap = null;
        //Assembly Build: frmccdobjective

        private CEnhancedForm _frmccdobjective = null;
        private CEnhancedImageButton _imagebutton41 = null;
        private CEnhancedCombo _cmbcamlens = null;
        private CEnhancedNumUpDown _numobjfl = null;
        private CEnhancedCombo _cmbccdobj = null;
        private CEnhancedMenu _mnuccdobj = null;
        //Assembly Build: frmsimulate

        private CEnhancedForm _frmsimulate = null;
        private CEnhancedImageButton _imagebutton46 = null;
        private CEnhancedLabel _label47 = null;
        private CEnhancedNumUpDown _numobs = null;
        private CEnhancedLabel _labexp = null;
        private CEnhancedLabel _labfov = null;
        private CEnhancedLabel _labmag = null;
        private CEnhancedLabel _label13 = null;
        private CEnhancedLabel _label12 = null;
        private CEnhancedLabel _label11 = null;
        private CEnhancedLabel _label10 = null;
        private CEnhancedNumUpDown _numfov = null;
        private CEnhancedNumUpDown _numepc = null;
        private CEnhancedNumUpDown _numflg = null;
        private CEnhancedNumUpDown _numapt = null;
        private CEnhancedLabel _label21 = null;
        private CEnhancedLabel _label22 = null;
        private CEnhancedLabel _label23 = null;
        //Assembly Build: frmbino

        private CEnhancedForm _frmbino = null;
        private CEnhancedImageButton _imagebutton47 = null;
        private CEnhancedPanel _panbino = null;
        private CEnhancedLabel _labbinounit = null;
        private CEnhancedLabel _labbinodisplay = null;
        /// <summary>
        /// _buttbino5_click reads this value as tenths of a degree: a value of 65 is treated as 6.5
        /// degrees.
        /// </summary>
        private CEnhancedNumUpDown _numbinofov = null;
        private CEnhancedNumUpDown _numbinomag = null;
        private CEnhancedNumUpDown _numbinolens = null;
        private CEnhancedLabel _label106 = null;
        private CEnhancedLabel _label105 = null;
        private CEnhancedLabel _label104 = null;
        private CEnhancedButton _buttbino8 = null;
        private CEnhancedButton _buttbino7 = null;
        private CEnhancedButton _buttbino4 = null;
        private CEnhancedButton _buttbino6 = null;
        private CEnhancedButton _buttbino5 = null;
        private CEnhancedButton _buttbino3 = null;
        private CEnhancedButton _buttbino2 = null;
        private CEnhancedButton _buttbino1 = null;
        private CEnhancedTextBox _txtb = null;
        private CEnhancedCombo _cmbbino = null;
        private CEnhancedTable _tblbin = null;
        private CEnhancedMenu _mnutextb = null;
        private CEnhancedMenu _mnubinocalc = null;
        //Assembly Build: frmccdfacts

        private CEnhancedForm _frmccdfacts = null;
        private CEnhancedImageButton _labccdcam = null;
        private CEnhancedLabel _labccd = null;
        //Assembly Build: frmtransit

        private CEnhancedForm _frmtransit = null;
        private CEnhancedImageButton _imagebutton48 = null;
        private CEnhancedImageButton _cmdtransitstop = null;
        private CEnhancedImageButton _cmdtransitstart = null;
        private CEnhancedLabel _labtrfstop = null;
        private CEnhancedLabel _labtrtruefov = null;
        private CEnhancedLabel _labtrappfov = null;
        private CEnhancedLabel _label96 = null;
        private CEnhancedLabel _label95 = null;
        private CEnhancedLabel _label94 = null;
        private CEnhancedLabel _label93 = null;
        private CEnhancedLabel _labtrelapse = null;
        private CEnhancedLabel _labtr = null;
        private CEnhancedTimer _timertransit = null;
        private CEnhancedNumUpDown _numtransit = null;
        private CEnhancedLabel _label43 = null;
        //Assembly Build: frmbasics

        private CEnhancedForm _frmbasics = null;
        private CEnhancedImageButton _imagebutton44 = null;
        private CEnhancedImageButton _imagebutton43 = null;
        private CEnhancedLabel _labbasexp = null;
        private CEnhancedLabel _labbasdew = null;
        private CEnhancedLabel _label60 = null;
        private CEnhancedNumUpDown _numfilm = null;
        private CEnhancedLabel _label59 = null;
        private CEnhancedLabel _label58 = null;
        private CEnhancedNumUpDown _numdec = null;
        private CEnhancedNumUpDown _numfl = null;
        private CEnhancedImageButton _imgbuttled = null;
        private CEnhancedLabel _label50 = null;
        private CEnhancedNumUpDown _numrh = null;
        private CEnhancedNumUpDown _numtemp = null;
        private CEnhancedLabel _label49 = null;
        private CEnhancedCheckBox _chkfht = null;
        //Assembly Build: frmorientation

        private CEnhancedForm _frmorientation = null;
        private CEnhancedImageButton _imagebutton39 = null;
        private CEnhancedLabel _labmark = null;
        private CEnhancedLabel _labimager = null;
        private CEnhancedImageButton _imgbutted = null;
        private CEnhancedImageButton _imgbuttsd = null;
        private CEnhancedImageButton _imgbuttep = null;
        private CEnhancedImageButton _imgbuttcd = null;
        private CEnhancedCombo _cmbteltype = null;
        //Assembly Build: frmccdmatch

        private CEnhancedForm _frmccdmatch = null;
        private CEnhancedImageButton _imagebutton38 = null;
        private CEnhancedTextBox _txtsee = null;
        private CEnhancedImageButton _imgbuttmatch = null;
        private CEnhancedButton _btncalcpix = null;
        private CEnhancedButton _btncalcfl = null;
        private CEnhancedTextBox _txtps = null;
        private CEnhancedLabel _label68 = null;
        private CEnhancedNumUpDown _numfocallength = null;
        private CEnhancedNumUpDown _numpixelsize = null;
        private CEnhancedLabel _label67 = null;
        private CEnhancedLabel _label66 = null;
        private CEnhancedNumUpDown _numseeing = null;
        private CEnhancedCombo _cmbccdmatch = null;
        private CEnhancedLabel _label69 = null;
        //Assembly Build: frmmain

        private CEnhancedForm _frmmain = null;
        private CEnhancedImageButton _imagebutton42 = null;
        private CEnhancedTimer _timerreg = null;
        private CEnhancedButton _cmdfov = null;
        private CEnhancedTextBox _txtobs = null;
        private CEnhancedButton _btnccd = null;
        private CEnhancedImageButton _btncalc = null;
        private CEnhancedTable _tblccd = null;
        private CEnhancedButton _cmdepl = null;
        private CEnhancedCombo _cmbred = null;
        private CEnhancedCombo _cmbcam = null;
        private CEnhancedTextBox _txtfov = null;
        private CEnhancedTextBox _txtoc = null;
        private CEnhancedTextBox _txtfl = null;
        private CEnhancedTextBox _txtap = null;
        private CEnhancedButton _cmdsco = null;
        private CEnhancedTextBox _txtscope = null;
        private CEnhancedLabel _label1 = null;
        private CEnhancedLabel _label2 = null;
        private CEnhancedLabel _label3 = null;
        private CEnhancedLabel _label4 = null;
        private CEnhancedLabel _label5 = null;
        private CEnhancedLabel _label7 = null;
        private CEnhancedLabel _label39 = null;
        private CEnhancedMenu _mnufile = null;
        private CEnhancedMenu _mnuabout = null;
        private CEnhancedMenu _mnuregister = null;
        private CEnhancedMenu _mnuapphelp = null;
        private CEnhancedMenu _mnuformulae = null;
        private CEnhancedMenu _mnusep1 = null;
        private CEnhancedMenu _mnubacklight = null;
        private CEnhancedMenu _mnuminimize = null;
        private CEnhancedMenu _mnusep2 = null;
        private CEnhancedMenu _mnuexit = null;
        private CEnhancedMenu _mnusim = null;
        private CEnhancedMenu _mnusimperformance = null;
        private CEnhancedMenu _mnusimrealmag = null;
        private CEnhancedMenu _mnusimaperture = null;
        private CEnhancedMenu _mnutransit = null;
        private CEnhancedMenu _mnusimorientation = null;
        private CEnhancedMenu _mnusimbasic = null;
        private CEnhancedMenu _mnusep3 = null;
        private CEnhancedMenu _mnubino = null;
        private CEnhancedMenu _mnusep4 = null;
        private CEnhancedMenu _mnuccdmatch = null;
        private CEnhancedMenu _mnuccdobjective = null;
        //Assembly Build: frmperf

        private CEnhancedForm _frmperf = null;
        /// <summary>
        /// _mnuperf_click copies this control's MyBitmap into a new Bitmap before drawing it, so
        /// the stored bitmap itself is not passed to Other.GetBitmapFromString.
        /// </summary>
        private CEnhancedImage _imgswap = null;
        /// <summary>
        /// _mnuperf_click resizes and moves this text box, so it must exist before that menu item
        /// is clicked.
        /// </summary>
        private CEnhancedTextBox _txtp = null;
        private CEnhancedMenu _mnufov = null;
        private CEnhancedMenu _mnum31 = null;
        private CEnhancedMenu _mnum42 = null;
        private CEnhancedMenu _mnum45 = null;
        private CEnhancedMenu _mnumoon = null;
        private CEnhancedMenu _mnusun = null;
        private CEnhancedMenu _mnutext = null;
        private CEnhancedMenu _mnuperf = null;
        //Assembly Build:
        [STAThread]

        private static void Main(string[] args)
        {
            // The constructor does all the work, including Application.Run, so Main returns only
            // after the message loop ends or loading fails.
            new b4p(args);
        }

        /// <summary>
        /// When name is not in htControls the lookup gives null, the interface test fails, and the
        /// call falls through to CEnhancedObject with a null control.
        /// </summary>
        private void AddRuntimeEvent(string name, string eventName, string subName)
        {
            // *** checks for EnhancedControl interface
            if (htControls[name] is IEnhancedControl) ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
            // *** otherwise use the CEnhancedObject
            else CEnhancedObject.AddRunTimeEvent(this.htControls[name], name, eventName, subName);
        }		// AddRuntimeEvent

        /// <summary>
        /// Empty and "0" count as equal in either order, so an unset value matches numeric zero:
        /// ("", "0"), ("0", "") and ("", "") all return true.
        /// </summary>
        public bool CompareEqual(string rSide, string lSide)
        {
            // *** +ve trap for null strings 
            if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "") || (rSide == "" && lSide == "")) return (true);
            // Otherwise it is an exact ordinal comparison, so "1" and "1.0" differ, as do "" and
            // "0.0".
            return lSide == rSide;
        } // CompareEqual

        /// <summary>
        /// Returns true when the program is quitting, either already or because the user answered
        /// No, and false when the user chose to continue.
        /// </summary>
        public bool ShowError(Exception ex, string subName)
        {
            // Resets the cursor so that the dialog is not shown under a wait cursor left by the
            // failing code.
            Cursor.Current = Cursors.Default;
            // While shutting down, later errors are swallowed with no dialog, so a teardown cannot
            // pile up message boxes.
            if (quitFlag) return true;
            //suspend all timers
            var arrTimersSuspended = new ArrayList();
            // Timers are paused while the modal box is open so that their Tick handlers cannot
            // raise more errors and more dialogs meanwhile.
            foreach (DictionaryEntry kvp in this.htControls)
            {
                object ctl = kvp.Value;
                // Only timers that are running are paused and remembered, so timers that were off
                // stay off when the rest are resumed.
                if (ctl is System.Windows.Forms.Timer && ((System.Windows.Forms.Timer)ctl).Enabled)
                {
                    ((System.Windows.Forms.Timer)ctl).Enabled = false;
                    arrTimersSuspended.Add(ctl);
                }
            }
            // Yes is the default button. Answering No marks the program as quitting and closes the
            // main form.
            if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                quitFlag = true;
                // mainForm can be null if the error happens before a main form exists; quitFlag is
                // set either way.
                if (mainForm != null) mainForm.Close();
                return true;
            }
            else
            {
                //restore all timers suspended
                foreach (System.Windows.Forms.Timer tmr in arrTimersSuspended) tmr.Enabled = true;
                // The paused timers were restarted just above, so the program carries on as before
                // the error.
                return false;
            }
        }		// ShowError
        /// <summary>
        /// Order matters: quitFlag is set first so that errors raised during teardown are silenced
        /// by ShowError, then streams and controls are released, and the message loop is ended
        /// last.
        /// </summary>
        public void CloseProgram()
        {
            quitFlag = true;
            shownForm = null;
            // htShemotAzamim is a table on the CEnhancedObject helper and is only cleared when it
            // exists.
            if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
            // closin any stream
            foreach (DictionaryEntry kvp in htStreams)
            {
                ((IStream)kvp.Value).Close();
            }
            // Emptied after closing so that a later call does not close the same streams again.
            htStreams.Clear();
            // closin any controlthat was tracked
            foreach (DictionaryEntry kvpCtl in htControls)
            {
                // Forms other than mainForm are closed and enabled timers are switched off. Then,
                // separately, every IDisposable entry is disposed, forms and timers included, and
                // any exception from Dispose is ignored so that one control cannot stop the loop.
                object ctl = kvpCtl.Value;
                // *** close forms
                if (ctl is CEnhancedForm && ctl != mainForm) ((CEnhancedForm)ctl).Close();
                // *** abort timers
                else if (ctl is System.Windows.Forms.Timer)
                {
                    ((System.Windows.Forms.Timer)ctl).Enabled = false;
                }
                // *** dispose just in case did not show but created 
                try
                {
                    // A null entry fails the is test anyway, so the null check only makes the skip
                    // explicit.
                    if (ctl != null && ctl is IDisposable)
                        ((IDisposable)ctl).Dispose();
                }
                catch
                {
                }
            }		// each
            // Cleared after the loop, because removing entries during the foreach would throw.
            htControls.Clear();
            // *** free unused memory
            GC.Collect();

            // Ends the message loop on this thread, so Application.Run in the constructor returns
            // and Main finishes.
            Application.ExitThread();
            Cursor.Current = Cursors.Default;
        }			// CloseProgram

        /// <summary>
        /// Any exception thrown here, including one escaping Application.Run, is caught by the
        /// handler below. It shows a load error and the constructor returns normally.
        /// </summary>
        public b4p(string[] args)
        {
            try
            {
                var_args = args;
                CEnhancedObject = new CEnhancedObject(this);
                this.Other = new Other(this);
                dateFormat = "MM/dd/yyyy";
                timeFormat = "HH:mm";
                // Captured before any form runs, so it is the thread that will own the message
                // loop.
                tdRunning = Thread.CurrentThread;
                b4pdir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                cPPC = "false";
                alFormsDisplayOrder = new ArrayList();
                // initializeApplication must come first because it builds the comparers; _globals
                // then sets the constants, and _app_start is expected to set shownForm.
                initializeApplication(); initialize();
                _globals();
                _app_start();
                // Blocks until the message loop ends, for example through CloseProgram's
                // Application.ExitThread.
                if (shownForm != null) Application.Run(shownForm);
            }
            catch (System.Exception ex)
            {
                // Reports the failure and lets the constructor return, so Main ends without a
                // message loop.
                MessageBox.Show("Error loading program.\n" + ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Resets lastError, marks the program as not PPC, and builds the three comparers. The two
        /// culture-aware ones depend on cul already holding a culture.
        /// </summary>
        private void initializeApplication()
        {
            // *** application globals
            this.lastError = null;
            cPPC = "false";		// not a PPC app
            this.caseNotCompare = new CaseInsensitiveComparer(cul);
            this.caseCompare = new System.Collections.Comparer(cul);
            this.numbersCompare = new CCompareNumbers();
            // *** app command line arguments
            this.b4pdir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Puts constants and arrays into the var_ fields as strings, before _app_start runs.
        /// Numbers are kept as text and parsed with cul wherever they are used.
        /// </summary>
        private string _globals()
        {
            try
            {
                //APPLICATION GLOBALSCONST
                var_backlight = "false";
                var_browser = "";
                var_ccdcam = "false";
                // These values are parsed with cul when used; var_rad is the divisor that turns
                // degrees into radians before Math.Sin in _buttbino5_click.
                var_pi = "3.14159265358979";
                var_pi2 = "6.28318530717958";
                var_rad = "57.2957795130824";
                var_au = "149597870.691";
                // A 10-element array. It and the two arrays below start with every element null,
                // not "", until other code fills them.
                var_lensfl = new string[10];
                // 10  Camera Lens Focal Length Array
                var_ori = new string[3, 4]; // 3x4 Telescope Orientation Array
                var_apt = new string[11]; //  11 Apertures Array
                var_honyaku = "REGISTRATION_KEY";
                // A registry subkey path stored with escaped backslashes.
                var_regkey = "Software\\ZalroVia\\Kogaku";
                // END APPLICATION GLOBALSCONST
            }
        
            catch (System.Exception ex)
            {
                // The bool from ShowError is ignored here; the method returns "" whether or not
                // the user chose to quit.
                ShowError(ex,"_globals" );
            } 
            return "";
        }
       
        /// <summary>
        /// Shrinks an overly tall text box, places it, draws the bitmap from _imgswap onto frmperf,
        /// and disables the menu item so it cannot be run twice.
        /// </summary>
        private string _mnuperf_click()
        {
            try
            {
                // Only a height above 250 is cut back: 300 becomes 100, while 200 and 250 are left
                // as they are.
                if (_txtp.Height > 250)
                {
                    _txtp.Height = 100;
                }
                _txtp.Top = 170;
                // The image is drawn at the top-left corner, 0,0, of frmperf's graphics surface.
                this._frmperf.drawImage( this._frmperf.graphics, Other.GetBitmapFromString(new Bitmap(_imgswap.MyBitmap)), 0, 0);
                _mnuperf.Enabled = false;
            }            
            catch (System.Exception ex)
            {
                ShowError(ex,"_mnuperf_click" );
            } 
            return "";
        }
       
        /// <summary>
        /// Shows the sine of the half-angle in thousandths. Tracing a value of 65: 6.5 degrees,
        /// divided by 57.2957795130824 gives 0.11345 radians, whose sine is 0.11320; times 1000
        /// gives 113.2, which rounds to 113.
        /// </summary>
        private string _buttbino5_click()
        {
            try
            {
                // An empty var_rad divides by zero and gives infinity; Math.Sin of infinity is
                // NaN, so the label shows "NaN" and no exception is thrown. Math.Round with 0
                // digits rounds a .5 value to the nearest even number.
                _labbinodisplay.Text = (Math.Round(Math.Sin(((double)_numbinofov.Value)/10/( var_rad=="" ? 0d: double.Parse(var_rad,cul)))*1000, 0)).ToString(cul);
                _labbinounit.Text = "Linear FOV [m/1000]";
            }            
            catch (System.Exception ex)
            {
                ShowError(ex,"_buttbino5_click" );
            } 
            return "";
        }
      
        /// <summary>
        /// Replaces any earlier RowFilter on the scope table rather than adding to it, so only rows
        /// whose Type contains Ritchey stay visible.
        /// </summary>
        private string _mnufilterrc_click()
        {
            try
            {
                // The asterisks on both sides make LIKE match the text anywhere in the Type
                // column.
                _tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Ritchey*'";
            }
            
        
            catch (System.Exception ex)
            {
                ShowError(ex,"_mnufilterrc_click" );
            } 
            return "";
        }

        /// <summary>
        /// The array fields start null and the string fields start as "", and all of them hold
        /// numbers as text. CompareEqual treats "" as equal to "0" for these values.
        /// </summary>
        private string[] var_lensfl = null;
        private string[,] var_ori = null;
        private string[] var_apt = null;
        private string var_oc = "";
        private string var_pi2 = "";
        private string var_ccdy = "";
        private string var_ccdcam = "";
        private string var_fowx = "";
        private string var_horl = "";
        private string var_verl = "";
        private string var_ap = "";
        private string var_ccdx = "";
        private string var_fv = "";
        private string var_cosstar = "";
        private string var_backlight = "";
        private string var_fr = "";
        private string var_ccdr = "";
        private string var_fl = "";
        private string var_pixy = "";
        private string var_ccdres = "";
        private string var_dd = "";
        private string var_ob = "";
        private string var_changes = "";
        private string var_scopecross = "";
        private string var_seeing = "";
        private string var_elapse = "";
        private string var_pw = "";
        private string var_honyaku = "";
        private string var_apob = "";
        private string var_fow = "";
        private string var_mu = "";
        private string var_regkey = "";
        private string var_res = "";
        private string var_numerr = "";
        private string var_au = "";
        private string var_pi = "";
        private string var_fov = "";
        private string var_mm = "";
        private string var_fowy = "";
        private string var_pixx = "";
        private string var_linres = "";
        private string var_fo = "";
        private string var_celsius = "";
        private string var_stopped = "";
        private string var_rad = "";
        private string var_lambda = "";
        private string var_browser = "";

        NotifyIconNS.NotifyIcon _ni = null;
        Registry.Registry _reg = null;
        System.Hardware _hard = null;
        ControlsExDevice. InputBox _input = null;
        FormLib. FormLib _formlib = null;
        // *** local variables
        public ArrayList alFormsDisplayOrder = null;
        public int screenY = 268, screenX = 238;
        public string icon = "";		// companion file 
    }
}			// namespace
