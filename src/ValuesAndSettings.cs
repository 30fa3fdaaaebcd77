/*
 * Event handlers and helpers for a telescope calculator. They read optics settings from form
 * controls, derive focal ratio, magnification, field and resolution figures, and update labels,
 * images and the performance form. Intermediate results are kept in shared var_ string fields:
 * each is parsed with double.Parse(cul), where an empty string counts as zero, and is written back
 * with ToString(cul). Settings round-trip through kogaku.ini in b4pdir, and _loadinifile reads
 * back the same first nine lines that _saveinifile writes, in the same order. Every handler
 * catches its own exceptions, reports them through ShowError under its own name, and returns an
 * empty string.
 */
using System;
using System.IO;
using System.Text;

using System.Windows.Forms;


using Dbasic;

	
	using Dbasic.EnhancedControls;

namespace Dbasic 
{
public partial class b4p	{
	
	private string _calculatevalues	()
	{
		try
		{
			// var_lambda only feeds var_linres below, as a divisor factor alongside the focal
			// ratio.
			var_lambda="0.00055";
			// The selected _cmbred item text is a multiplier on the focal length; with no
			// selection, Items[-1] throws and the catch block reports it.
			var_mu=(_cmbred.Items[_cmbred.SelectedIndex]).ToString();
			var_ap=_txtap.Text;
			// Effective focal length, e.g. 1250 entered with multiplier 0.5 gives 625; every later
			// figure in this method uses this reduced value.
			var_fl=((double.Parse(_txtfl.Text, cul)*(var_mu==""?0:double.Parse(var_mu, cul)))).ToString(cul);
			var_oc=_txtoc.Text;
			var_fo=_txtfov.Text;
			// Percentage to fraction first, e.g. 20 becomes 0.2; the next line turns it into 1 −
			// 0.2×2 = 0.6, which scales the aperture into var_apob (125 gives 75).
			var_ob=((double.Parse(_txtobs.Text, cul)*(0.01))).ToString(cul);
			var_ob=(1D-((var_ob==""?0:double.Parse(var_ob, cul))*(new DDouble(2)))).ToString(cul);
			// Focal ratio from the reduced focal length, e.g. 625 / 125 = 5; a zero aperture
			// yields infinity rather than an exception.
			var_fr=(((var_fl==""?0:double.Parse(var_fl, cul))/(var_ap==""?0:double.Parse(var_ap, cul)))).ToString(cul);
			var_apob=(((var_ap==""?0:double.Parse(var_ap, cul))*(var_ob==""?0:double.Parse(var_ob, cul)))).ToString(cul);
			// Linear resolution as 1/(ratio × lambda), e.g. 1/(5 × 0.00055) ≈ 363.6.
			var_linres=(1/((var_fr==""?0:double.Parse(var_fr, cul))*(var_lambda==""?0:double.Parse(var_lambda, cul)))).ToString(cul);
			// Case-insensitive text comparison, because the flag is stored as a string.
			if(var_ccdcam.ToLower(cul)=="true")
			{
				// Camera entry n reads table row n−1; columns 1 to 4 of the first table style
				// supply sensor x, y and pixel x, y.
				var_ccdx=_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[1].MappingName, (int)((_cmbcam.SelectedIndex)-(1D)), true);
				var_ccdy=_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[2].MappingName, (int)((_cmbcam.SelectedIndex)-(1D)), true);
				var_pixx=_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[3].MappingName, (int)((_cmbcam.SelectedIndex)-(1D)), true);
				var_pixy=_tblccd.GetCell(_tblccd.TableStyles[0].GridColumnStyles[4].MappingName, (int)((_cmbcam.SelectedIndex)-(1D)), true);
				// Diagonal of the pixel dimensions, e.g. 6 and 8 give 10.
				var_ccdr=(Math.Sqrt(((var_pixx==""?0:double.Parse(var_pixx, cul))*(var_pixx==""?0:double.Parse(var_pixx, cul)))+((var_pixy==""?0:double.Parse(var_pixy, cul))*(var_pixy==""?0:double.Parse(var_pixy, cul))))).ToString(cul);
				// Field angle is atan(sensor size / focal length) multiplied by var_rad, the same
				// factor _cmdtransitstart_click divides by before Math.Cos.
				var_fowx=((Math.Atan(((var_ccdx==""?0:double.Parse(var_ccdx, cul))/(var_fl==""?0:double.Parse(var_fl, cul)))))*((var_rad==""?0:double.Parse(var_rad, cul)))).ToString(cul);
				var_fowy=((Math.Atan(((var_ccdy==""?0:double.Parse(var_ccdy, cul))/(var_fl==""?0:double.Parse(var_fl, cul)))))*((var_rad==""?0:double.Parse(var_rad, cul)))).ToString(cul);
				// Image scale from the pixel diagonal, e.g. 206 × 10 / 625 ≈ 3.3.
				var_res=(((206D*(var_ccdr==""?0:double.Parse(var_ccdr, cul)))/(var_fl==""?0:double.Parse(var_fl, cul)))).ToString(cul);
				// Pixels per millimetre divided by two, e.g. pixy 8 gives 1/(16/1000) = 62.5.
				var_ccdres=((1/((2*(var_pixy==""?0:double.Parse(var_pixy, cul)))/1000D))).ToString(cul);
			}
			else
			{
				// Visual branch: magnification = reduced focal length / eyepiece, e.g. 625/14 ≈
				// 44.6, and the true field is the apparent field divided by it (65/44.6 ≈ 1.46).
				var_pw=(((var_fl==""?0:double.Parse(var_fl, cul))/(var_oc==""?0:double.Parse(var_oc, cul)))).ToString(cul);
				var_fow=(((var_fo==""?0:double.Parse(var_fo, cul))/(var_pw==""?0:double.Parse(var_pw, cul)))).ToString(cul);
			}
			// The performance form is drawn and shown before its bitmap is copied into _imgswap,
			// so the copy holds the freshly drawn result.
			_showperformance();
			_frmperf.show();
			_imgswap.MyBitmap=(Other.GetBitmapFromString(new System.Drawing.Bitmap(_frmperf.MyBitmap))); 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_calculatevalues");
			return "";
		}
	}

	private string _numrealvisibility_valuechanged	()
	{
		try
		{
			_computerealmagnitudelimit();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numrealvisibility_valuechanged");
			return "";
		}
	}

	private string _cmbred_selectionchanged	(string var_index, string var_value)
	{
		try
		{
			// Multipliers below 1 show the reducer image, above 1 the barlow image, and exactly 1
			// the plain image; an empty value parses as 0 and counts as a reducer.
			if((var_value==""?0:double.Parse(var_value, cul))<(1D))
			{
				_frmmain.drawImage(_frmmain.graphics,Other.GetBitmapFromString("images\\reducer.gif"),5,180);
			}
			else
			{
				if((var_value==""?0:double.Parse(var_value, cul))>(1D))
				{
					_frmmain.drawImage(_frmmain.graphics,Other.GetBitmapFromString("images\\barlow.gif"),5,180);
				}
				else
				{
					_frmmain.drawImage(_frmmain.graphics,Other.GetBitmapFromString("images\\none.gif"),5,180);
				}
			}
			// Marks the settings as changed; _loadinifile resets this flag to "false" after a
			// successful read.
			var_changes="true";
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_cmbred_selectionchanged");
			return "";
		}
	}

	private string _cmdepl_click	()
	{
		try
		{
			_frmselecteyepiece.show();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_cmdepl_click");
			return "";
		}
	}

	private string _saveinifile	()
	{
		string var_spare="";
		try
		{
			// The writer is registered under key "c1" so the catch block can find and close it if
			// any write fails.
			htStreams.Add("c1",new CStreamWriter(Path.Combine(b4pdir,"kogaku.ini"),false,System.Text.Encoding.UTF8));
			((StreamWriter)htStreams["c1"]).WriteLine(_txtscope.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_txtap.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_txtfl.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_txtoc.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_txtfov.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_txtobs.Text);
			((StreamWriter)htStreams["c1"]).WriteLine(_cmbcam.SelectedIndex.ToString(cul));
			((StreamWriter)htStreams["c1"]).WriteLine(_cmbred.SelectedIndex.ToString(cul));
			((StreamWriter)htStreams["c1"]).WriteLine(_cmbbino.SelectedIndex.ToString(cul));
			// Loop runs spare from 1 to 20 inclusive, padding the file with exactly twenty "0"
			// lines after the nine setting lines.
			var_spare="1";
			for(double spare=((double.Parse(var_spare==""?"0":var_spare, cul))), lastSpare=((double)20);spare<=lastSpare;spare+=(1D))
			{
				((StreamWriter)htStreams["c1"]).WriteLine("0");
				var_spare=(double.Parse(var_spare==""?"0":var_spare, cul)+(1D)).ToString(cul);
			}
			if(htStreams.Contains("c1"))
			{
				((CStreamWriter)htStreams["c1"]).Close();
				htStreams.Remove("c1");
				System.GC.Collect();
			}
			return "";
		}
		catch(Exception ex)
		{
			// Removing the key keeps "c1" free, so a later save can register a new writer under
			// it.
			CStreamWriter writer=(CStreamWriter)htStreams["c1"];
			htStreams.Remove("c1");
			if(writer!=null) writer.Close();
			ShowError(ex, "_saveinifile");
			return "";
		}
	}

	private string _frmreallimmag_show	()
	{
		try
		{
			_computerealmagnitudelimit();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_frmreallimmag_show");
			return "";
		}
	}

	private string _frmtransit_show	()
	{
		string var_text="";
		try
		{
			var_mu=(_cmbred.Items[_cmbred.SelectedIndex]).ToString();
			var_fl=_txtfl.Text;
			var_oc=_txtoc.Text;
			// Magnification with the multiplier applied, e.g. 1250 × 0.5 / 14 ≈ 44.6, shown as
			// "45x" after N0 formatting.
			var_pw=((((var_fl==""?0:double.Parse(var_fl, cul))*(var_mu==""?0:double.Parse(var_mu, cul)))/(var_oc==""?0:double.Parse(var_oc, cul)))).ToString(cul);
			// The doubled ampersand is how a WinForms label text shows a single ampersand.
			var_text=("Selected Scope && Eyepiece:"+"\r\n");
			var_text=(var_text+("Scope focal length: ")+FormatNumberValue((var_fl==""?0:double.Parse(var_fl, cul)), "N0")+"mm (")+(var_mu)+("x)"+"\r\n");
			var_text=(var_text+("Eyepiece focal length: ")+FormatNumberValue((var_oc==""?0:double.Parse(var_oc, cul)), "N0")+"mm"+"\r\n");
			var_text=(var_text+("Magnification: ")+FormatNumberValue((var_pw==""?0:double.Parse(var_pw, cul)), "N0")+"x"+"\r\n");
			_labtr.Text =var_text; 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_frmtransit_show");
			return "";
		}
	}

	private string _chkfht_click	()
	{
		string var_temperature="";
		try
		{
			// The current reading is captured before the limits change, so the conversion starts
			// from the value in the old unit.
			var_temperature=(_numtemp.Value).ToString(cul);
			if(_chkfht.Checked)
			{
				_label50.Text ="T[°F]"; 
				// The new limits are set before the value; the ranges match, since −50…50 °C
				// converts to −58…122 °F.
				_numtemp.Minimum=(-58);
				_numtemp.Maximum=(122);  
				// Celsius to Fahrenheit, e.g. 20 becomes round(20 × 1.8 + 32) = 68; the else
				// branch reverses it, 68 back to 20.
				_numtemp.Value=((int)(Math.Round(((var_temperature==""?0:double.Parse(var_temperature, cul))*(1.8)+(32D)), 0))); 
			}
			else
			{
				_label50.Text ="T[°C]"; 
				_numtemp.Minimum=(-50);
				_numtemp.Maximum=(50);  
				_numtemp.Value=((int)(Math.Round((((var_temperature==""?0:double.Parse(var_temperature, cul))-(32D))/(1.8)), 0))); 
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_chkfht_click");
			return "";
		}
	}

	private string _registerpath	()
	{
		try
		{
			// Creates the var_regkey subkey, then stores the full path of kogaku.exe under the
			// value name "Path".
			_reg.CreateSubKey("",var_regkey);
			_reg.SetStringValue(var_regkey,"Path",b4pdir+"\\kogaku.exe");
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_registerpath");
			return "";
		}
	}

	private string _numfocallength_valuechanged	()
	{
		try
		{
			_calpixres();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numfocallength_valuechanged");
			return "";
		}
	}

	private string _mnubino_click	()
	{
		try
		{
			_numbinomag.Minimum=(5);
			  
			_numbinolens.Minimum=(40);
			   
			// −240 is the closed panel position that _mnubinocalc_click tests for when it toggles
			// the panel.
			_panbino.Left=(-240);
			  
			_frmbino.drawImage(_frmbino.graphics,Other.GetBitmapFromString("images/m45bino.gif"),0,40);
			 
			// _buttbino1_click runs right after showing, so the display starts with an exit-pupil
			// figure.
			_frmbino.show();_buttbino1_click();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnubino_click");
			return "";
		}
	}

	private string _mnutextb_click	()
	{
		try
		{
			// Toggles between a tall box (250 at top 20) and a short one (82 at top 188); both
			// layouts end at 270.
			if(_txtb.Height<(230D))
			{
				_txtb.Height=(250);
				 
				_txtb.Top=(20);
				  
			}
			else
			{
				_txtb.Height=(82);
				
				_txtb.Top=(188);
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnutextb_click");
			return "";
		}
	}

	private string _loadinifile	()
	{
		string var_eyepiece="";string var_apparentfov="";string var_aperture="";string var_focallength="";string var_scope="";string var_obstruction="";
		try
		{
			if(File.Exists(Path.Combine(b4pdir,"kogaku.ini")))
			{
				htStreams.Add("c2",new CStreamReader(Path.Combine(b4pdir,"kogaku.ini"),System.Text.Encoding.UTF8));
				// A missing text line shows as "@eof@" instead of leaving the field null.
				_txtscope.Text =((var_scope=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_scope)); 
				_txtap.Text =((var_aperture=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_aperture)); 
				_txtfl.Text =((var_focallength=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_focallength)); 
				_txtoc.Text =((var_eyepiece=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_eyepiece)); 
				_txtfov.Text =((var_apparentfov=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_apparentfov)); 
				_txtobs.Text =((var_obstruction=((StreamReader)htStreams["c2"]).ReadLine())==null?("@eof@"):(var_obstruction)); 
				// Combo lines are parsed directly, so a missing line passes null to double.Parse,
				// which throws, and the catch block closes the reader.
				_cmbcam.SelectedIndex=((int)(double.Parse(((StreamReader)htStreams["c2"]).ReadLine(), cul)));  
				_cmbred.SelectedIndex=((int)(double.Parse(((StreamReader)htStreams["c2"]).ReadLine(), cul)));  
				_cmbbino.SelectedIndex=((int)(double.Parse(((StreamReader)htStreams["c2"]).ReadLine(), cul))); 
				if(htStreams.Contains("c2"))
				{
					((CStreamReader)htStreams["c2"]).Close();
					htStreams.Remove("c2");
					System.GC.Collect();
				}
				// Only a complete read clears the change flag; defaults from the else branch leave
				// it as it was.
				var_changes="false";
			}
			else
			{
				_txtscope.Text ="My Scope";
				_txtap.Text="125";
				_txtfl.Text="1250"; 
				_txtoc.Text ="14";
				_txtfov.Text="65"; 
				_txtobs.Text="0"; 
				_cmbcam.SelectedIndex=(0); 
				// Default multiplier entry is index 7 of _cmbred.
				_cmbred.SelectedIndex=(7); 
				_cmbbino.SelectedIndex=(0); 
			}
			return "";
		}
		catch(Exception ex)
		{
			if(htStreams.Contains("c2"))
			{
				((CStreamReader)htStreams["c2"]).Close();
				htStreams.Remove("c2");
			}
			ShowError(ex, "_loadinifile");
			return "";
		}
	}

	private string _cmdtransitstart_click	()
	{
		try
		{
			// Cosine of the transit value after dividing by var_rad; the timer handler is expected
			// to use var_cosstar and var_elapse, which restart at zero here.
			var_cosstar=(Math.Cos(((double)_numtransit.Value)/((var_rad==""?0:double.Parse(var_rad, cul))))).ToString(cul);
			var_elapse="0";
			// Input is locked while the timer runs; _frmtransit_close stops the timer.
			_numtransit.Enabled=false; 
			_timertransit.Enabled=true; 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_cmdtransitstart_click");
			return "";
		}
	}

	private string _numrealap_valuechanged	()
	{
		try
		{
			_computerealmagnitudelimit();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numrealap_valuechanged");
			return "";
		}
	}

	private string _txtfov_keypress	(string var_key)
	{
		try
		{
			// Because && binds tighter than ||, a key is blocked when it is below code 43 and not
			// backspace (8), or above 57; so backspace, '+', ',', '-', '.', '/' and digits pass.
			if(((((((int)var_key[0]).ToString(cul)))!=("8"))&&((var_key[0])<(43D)))||((var_key[0])>(57D)))
			{
				_txtfov.handled =(true); 
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_txtfov_keypress");
			return "";
		}
	}

	private string _mnubinocalc_click	()
	{
		string var_step="";string var_left="";string var_target="";
		try
		{
			// At the closed position −240 the panel slides open to 0 in steps of 5; otherwise it
			// slides closed to −240 in steps of −10.
			if(_panbino.Left.ToString(cul)==(((double)-240)).ToString(cul))
			{
				var_target="0";
				var_step="5";
			}
			else
			{
				var_target=(((double)-240)).ToString(cul);
				var_step=(((double)-10)).ToString(cul);
			}
			var_left=((_panbino.Left)).ToString(cul);
			// The loop counter left and the string var_left advance together by step; opening goes
			// through 49 positions (−240 to 0), closing through 25 (0 to −240).
			for(double step=((var_step==""?0:double.Parse(var_step, cul))), target=((var_target==""?0:double.Parse(var_target, cul))), left=((double.Parse(var_left==""?"0":var_left, cul)));!(((step)>0D)?left>target:left<target);left+=step)
			{
				_panbino.Left =((int)((var_left==""?0:double.Parse(var_left, cul)))); 
				// DoEvents lets each intermediate position repaint, which produces the sliding
				// animation.
				System.Windows.Forms.Application.DoEvents();
				var_left=(double.Parse(var_left==""?"0":var_left, cul)+(var_step==""?0:double.Parse(var_step, cul))).ToString(cul);
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnubinocalc_click");
			return "";
		}
	}

	private string _numrealobstruction_valuechanged	()
	{
		try
		{
			_computerealmagnitudelimit();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numrealobstruction_valuechanged");
			return "";
		}
	}

	private string _mnufiltercassegrain_click	()
	{
		try
		{
			// DataView wildcard filter keeping only rows whose Type contains "Schmi".
			_tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Schmi*'";
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnufiltercassegrain_click");
			return "";
		}
	}

	private string _numrealtransmittance_valuechanged	()
	{
		try
		{
			_computerealmagnitudelimit();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numrealtransmittance_valuechanged");
			return "";
		}
	}

	private string _buttbino1_click	()
	{
		try
		{
			// Exit pupil = objective / magnification, e.g. 50 / 10 = 5.0.
			_labbinodisplay.Text =(Math.Round(((double)_numbinolens.Value)/((double)_numbinomag.Value),1)).ToString(cul); 
			_labbinounit.Text ="Exit Pupil [mm]"; 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_buttbino1_click");
			return "";
		}
	}

	private string _mnutext_click	()
	{
		try
		{
			if(_txtp.Height<(250D))
			{
				_txtp.Height=(270); 
				_txtp.Top=(0);       
			}
			else
			{
				_txtp.Height=(100);  
				_txtp.Top=(170);    
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnutext_click");
			return "";
		}
	}

	private string _calcmaxexposure	()
	{
		try
		{
			// Exposure limit = (1000 × film value / 36) / (focal length × cos(declination /
			// var_rad)), e.g. film 24, focal length 50 and declination 0 give 666.7/50 ≈ 13.
			_labbasexp.Text =FormatNumberValue(((1000*(double)_numfilm.Value)/36)/(((double)_numfl.Value)*Math.Cos(((double)_numdec.Value)/((var_rad==""?0:double.Parse(var_rad, cul))))), "N0"); 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_calcmaxexposure");
			return "";
		}
	}

	private string _frmtransit_close	()
	{
		try
		{
			_timertransit.Enabled=false; 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_frmtransit_close");
			return "";
		}
	}

	private string _mnusimbasic_click	()
	{
		try
		{
			_frmbasics.show();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnusimbasic_click");
			return "";
		}
	}

	private string _txtb_keypress	(string var_key)
	{
		try
		{
			// Every key with a code below 255 is suppressed, so ordinary typing does not change
			// this box.
			if((var_key[0])<(255D))
			{
				_txtb.handled =(true); 
			}
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_txtb_keypress");
			return "";
		}
	}

	private string _btncalcfl_click	()
	{
		try
		{
			// Focal length = pixel size × 20.5 / seeing, rounded, e.g. 9 × 20.5 / 1.5 = 123; the
			// pixel resolution is then recalculated for it.
			_numfocallength.Value=((int)(Math.Round(((double)_numpixelsize.Value)*((20.5))/(((var_seeing==""?0:double.Parse(var_seeing, cul)))), 0))); 
			_calpixres();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_btncalcfl_click");
			return "";
		}
	}

	private string _numfilm_valuechanged	()
	{
		try
		{
			_calcmaxexposure();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numfilm_valuechanged");
			return "";
		}
	}

	private string _mnufilterdobsonian_click	()
	{
		try
		{
			_tblsco.dataTable.DefaultView.RowFilter = "Type LIKE '*Dobs*'";
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnufilterdobsonian_click");
			return "";
		}
	}

	private string _buttbino8_click	()
	{
		try
		{
			// Resolution = 115.8 / objective, e.g. 50 gives 2.3.
			_labbinodisplay.Text =(Math.Round(((115.8)/((double)_numbinolens.Value)),1)).ToString(cul); 
			_labbinounit.Text ="Angular Resolution [\"]"; 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_buttbino8_click");
			return "";
		}
	}

	private string _mnusun_click	()
	{
		try
		{
			// Overlay order matters: image first, then _drawondsobject, then the warning text on
			// top.
			_frmperf.drawImage(_frmperf.graphics,Other.GetBitmapFromString("images/sunppc.jpg"),0,0,240,170); 
			_drawondsobject();
			_frmperf.drawString(_frmperf.graphics,"USE A SAFE SUN FILTER!",8D,110,150,400,400,System.Drawing.Color.FromArgb(-256)); 
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnusun_click");
			return "";
		}
	}

	private string _mnum31_click	()
	{
		try
		{
			_frmperf.drawImage(_frmperf.graphics,Other.GetBitmapFromString("images/m31ppc.jpg"),0,0,240,170); 
			_drawondsobject();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnum31_click");
			return "";
		}
	}

	private string _mnuapphelp_click	()
	{
		try
		{
			// Opens the help page with the program named in var_browser.
			Other.Shell(var_browser,b4pdir+"\\kogaku-help.htm");  
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnuapphelp_click");
			return "";
		}
	}

	private string _cmbccdobj_selectionchanged	(string var_index, string var_value)
	{
		try
		{
			_calculateccdfield();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_cmbccdobj_selectionchanged");
			return "";
		}
	}

	private string _numtemp_valuechanged	()
	{
		try
		{
			_computedewpoint();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_numtemp_valuechanged");
			return "";
		}
	}

	private string _mnusimperformance_click	()
	{
		try
		{
			_frmsimulate.show();
			return "";
		}
		catch(Exception ex)
		{
			ShowError(ex, "_mnusimperformance_click");
			return "";
		}
	}
}
}
