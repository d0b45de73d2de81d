/*
 * Exposes the plug-in's work to AutoLISP through LispFunction entry points and to the command line
 * through CommandMethod entry points, all on one class that AutoCAD creates and initialises. Most
 * Lisp entry points open a form: they pass the first Lisp argument as a mode, hand the whole
 * argument buffer to the form's SetDialog, show the form modally and return its Result to Lisp.
 * The other entry points start an external process, build iBOM data, add a dimension, draw or
 * generate wall sections, report licence data, or read the current visual style. Shared editor,
 * database and transaction access all goes through Globals. The Test commands fill forms with
 * fixed sample values and show them without any Lisp input.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using FENDATIX.Wood.WOOD_PROJECT;
using FENDATIX.Wood.WH_WOOD_901;
using FENDATIX.Wood.WH_WOOD_910;
using FENDATIX.Wood.WH_WOOD_973;
using FENDATIX.Wood.WH_WOOD_951;
using FENDATIX.Wood.WH_WOOD_980;
using FENDATIX.Wood.WH_WOOD_110;
using FENDATIX.Wood.WH_WOOD_610;
using FENDATIX.Wood.WH_WOOD_972;
using FENDATIX.Wood.WH_WOOD_430;
using FENDATIX.Wood.WH_WOOD_120;
using FENDATIX.Wood.WH_LOAD;
using FENDATIX.Wood.TWS3DBIM_LIB;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.BOMDatasetCreator;
using Acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using FENDATIX.XData;
using System.Diagnostics;
using FENDATIX.Wood.MultiPlot;
using FENDATIX.FlexiRoof.RF_EF;
using Autodesk.AutoCAD.GraphicsSystem;


[assembly: CommandClass(typeof(FENDATIX.Wood.NetWood.Commands))]

namespace FENDATIX.Wood.NetWood
{
	// Define functions module
	public class Commands
	{
		/// <summary>
		/// AutoCAD builds an instance of this class for the instance command and Lisp methods
		/// below, so Initialize runs before the body of the first such call.
		/// </summary>
		public Commands()
		{
			this.Initialize();
		}

		public void Initialize()
		{
			Globals.Ed.WriteMessage("\nLoading NET support libraries and settings.");
			// When AppDefaults.SetDefaults returns false, only a message is printed and Terminate
			// is called; the constructor still completes and the calling command goes on.
			if (!AppDefaults.SetDefaults())
			{
				Globals.Ed.WriteMessage("\nError loading application defaults.");
				this.Terminate();
			}
		}

		public void Terminate()
		{
		}

		/// <summary>
		/// The first Lisp argument becomes the SetMode string, and the full buffer, including that
		/// first item, goes to SetDialog. ShowDialog blocks until the form closes, so Result is
		/// read after the user has finished. With no arguments the first-item lookup throws before
		/// any form appears.
		/// </summary>
		[LispFunction("TWSProject", "PROJECTID")]
		public object TWSProject(ResultBuffer args)
		{
			var frm = new FrmProjectSettings();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Ibom", "IBOMID")]
		public object Ibom(ResultBuffer args)
		{
			// Lisp gets nil once Process.Start returns, without waiting for the program to end.
			// Any exception, such as a missing argument or executable, comes back as a one-item
			// list holding the message. A non-nil result therefore means the start failed.
			try
			{
				// Arguments are: executable, file, optional switch. An empty switch adds nothing;
				// "a.xml" with "T" gives the command line "a.xml /T". A file with spaces is quoted.
				var procId = args.AsArray()[0].Value.ToString();
				var file = args.AsArray()[1].Value.ToString();
				var turboIbom = args.AsArray()[2].Value.ToString();
				// Traced: file "C:\My Jobs\a.xml" with switch "T" gives the quoted path followed
				// by " /T". A file without spaces and an empty switch gives just the file name.
				var arguments = (file.Contains(" ") ? "\"" + file + "\"" : file) + (turboIbom != "" ? " /" + turboIbom : "");
				var tProcess = new ProcessStartInfo(procId) { Arguments = arguments };
				Process.Start(tProcess);
			}
			catch (System.Exception ex)
			{
				var err_list = new ResultBuffer();
				err_list.Add(new TypedValue((int)LispDataType.Text, ex.Message));
				return err_list;
			}
			return null;
		}

		/// <summary>
		/// Converts the Lisp arguments with ArgumentListBuilder and gives them to the dataset
		/// creator. Lisp receives T on success, or nil plus a command-line message when
		/// CreateDataset returns false.
		/// </summary>
		[LispFunction("NewIbom", "NEWIBOMID")]
		public object NewIbom(ResultBuffer args)
		{
			XList list = ArgumentListBuilder.Build(args);
			var ibomBase = new BOMDatasetCreator.BOMDatasetCreator();
			var ret = ibomBase.CreateDataset(list);
			if (ret)
				return true;
			Globals.Ed.WriteMessage("Error creating iBOM data.");
			return null;
		}

		/// <summary>
		/// Follows the same mode, SetDialog, modal show and Result sequence as TWSProject, with a
		/// different form.
		/// </summary>
		[LispFunction("Show901", "901ID")]
		public object Show901(ResultBuffer args)
		{
			var frm = new FrmGSetWall();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show910", "910ID")]
		public object Show910(ResultBuffer args)
		{
			var frm = new FrmSetTimber();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show910p", "910pID")]
		public object Show910p(ResultBuffer args)
		{
			var frm = new FrmSetPlate();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}
		[LispFunction("Show910ep", "910epID")]
		public object Show910ep(ResultBuffer args)
		{
			var frm = new FrmEditPlate();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show910et", "910etID")]
		public object Show910et(ResultBuffer args)
		{
			var frm = new FrmEditTimber();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show973", "973ID")]
		public object Show973(ResultBuffer args)
		{
			var frm = new DelivaryTableEdit();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		/// <summary>
		/// The mode is taken from the list built by ArgumentListBuilder instead of the raw buffer,
		/// while SetDialog still receives the raw buffer.
		/// </summary>
		[LispFunction("Show951", "951ID")]
		public object Show951(ResultBuffer args)
		{
			var frm = new Frm951();
			XList list = ArgumentListBuilder.Build(args);
			frm.SetMode((string)list[0]);
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}
		/// <summary>
		/// No SetMode call here, so the buffer passed to SetDialog is all the form is given before
		/// it opens.
		/// </summary>
		[LispFunction("Show951NCi", "951NCiID")]
		public object Show951NCi(ResultBuffer args)
		{
			var frm = new NCi();
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		/// <summary>
		/// ShowModelessDialog returns as soon as the window is open. Lisp therefore receives
		/// whatever Result holds at that moment, not a value chosen by the user.
		/// </summary>
		[LispFunction("Show980", "980ID")]
		public object Show980(ResultBuffer args)
		{
			var frm = new Frm980();
			frm.SetDialog(args);
			Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(frm);
			return frm.Result;
		}

		[LispFunction("Show110", "110ID")]
		public object Show110(ResultBuffer args)
		{
			var frm = new FrmPanel();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			// FillDialog runs after SetDialog and before the form is shown, so it works on the
			// data SetDialog has just stored.
			frm.FillDialog();
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show610", "610ID")]
		public object Show610(ResultBuffer args)
		{
			var frm = new Frm610();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show972", "972ID")]
		public object Show972(ResultBuffer args)
		{
			var frm = new Frm972();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show430", "430ID")]
		public object Show430(ResultBuffer args)
		{
			var frm = new Frm430();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			frm.ShowDialog();
			return frm.Result;
		}

		[LispFunction("Show120", "120ID")]
		public object Show120(ResultBuffer args)
		{
			var frm = new FrmWindow();
			frm.SetMode(args.AsArray()[0].Value.ToString());
			frm.SetDialog(args);
			// Same order as Show110: SetDialog, then FillDialog, then the modal show.
			frm.FillDialog();
			frm.ShowDialog();
			return frm.Result;
		}

		/// <summary>
		/// Returns one Lisp list, opened by ListBegin and closed by ListEnd, with five named
		/// entries added by PropertiesParser.AddValue. The Authorize properties are read only after
		/// CheckLicence has run.
		/// </summary>
		[LispFunction("ShowACT", "ACTID")]
		public object ShowACT(ResultBuffer args)
		{
			var check = Authorize.CheckLicence();
			var list = new ResultBuffer();
			list.Add(new TypedValue((int)LispDataType.ListBegin));
			PropertiesParser.AddValue(list, "CheckLicence", (int)LispDataType.Text, check);
			PropertiesParser.AddValue(list, "getCheckID", (int)LispDataType.Text, Authorize.CheckId);
			PropertiesParser.AddValue(list, "ExpireDays", (int)LispDataType.Text, Authorize.ExpireDays);
			// The null-conditional keeps a null module string as null instead of throwing;
			// otherwise the value is passed on upper-cased.
			PropertiesParser.AddValue(list, "Modules", (int)LispDataType.Text, Authorize.Modules?.ToUpper());
			PropertiesParser.AddValue(list, "UserName", (int)LispDataType.Text, Authorize.UserName);
			list.Add(new TypedValue((int)LispDataType.ListEnd));
			return list;
		}

		private void act_OnError(System.Exception ex)
		{
			MessageBox.Show(ex.ToString());
		}


		/// <summary>
		/// Rotation 0 puts the dimension line parallel to the X axis, so it measures the X distance
		/// between the two extension points. Any first argument other than "ver" turns it by 90
		/// degrees, so it measures the Y distance instead.
		/// </summary>
		[LispFunction("AddDim", "AddDimID")]
		public object AddDim(ResultBuffer args)
		{
			var d = new RotatedDimension();
			var tvs = args.AsArray();
			if (tvs[0].Value.ToString() == "ver")
				d.Rotation = 0;
			else
				d.Rotation = Math.PI / 2;
			// The raw values are cast directly, so the second to fourth arguments must arrive as
			// 3D points. A different type throws before the transaction opens, and nothing is
			// added to the drawing.
			d.XLine1Point = (Point3d)tvs[1].Value;
			d.XLine2Point = (Point3d)tvs[2].Value;
			d.DimLinePoint = (Point3d)tvs[3].Value;
			// The dimension goes into the current space, model or the active layout.
			// AddNewlyCreatedDBObject registers it with the transaction so the commit keeps it.
			using (var tr = Globals.NewTrans())
			{
				((BlockTableRecord)tr.GetObject(Globals.Db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(d);
				tr.AddNewlyCreatedDBObject(d, true);
				tr.Commit();
			}
			return null;
		}

		/// <summary>
		/// Arguments are two points, a cut height and a flag. Whatever WallSections returns goes
		/// back to Lisp, and any exception while reading the arguments or drawing is swallowed so
		/// Lisp gets nil.
		/// </summary>
		[LispFunction("DrawSectionLine", "DrawSectionLineID")]
		public object DrawSetionLine(ResultBuffer args)
		{
			var tvs = args.AsArray();
			try
			{
				var lpoint = WTypedValues.GetPoint3d(tvs[0]);
				var hpoint = WTypedValues.GetPoint3d(tvs[1]);

				double cut_z = WTypedValues.GetDouble(tvs[2]);

				bool has_cam = WTypedValues.GetBoolean(tvs[3]);

				return new WallSections().DrawSectionLine(lpoint, hpoint, cut_z, has_cam);
			}
			catch { }
			return null;
		}

		[LispFunction("GenerateWallSections", "GenerateWallSectionsID")]
		public object GenerateWallSections(ResultBuffer args)
		{
			var tvs = args.AsArray();
			try
			{
				var tmbrIds = new ObjectIdCollection();
				int index = 1;
				// When the first item opens a list, the loop collects every following item with
				// type code 5006, which is LispDataType.ObjectId. It stops at the first other
				// item, normally the list end. Traced with two ids: items 1 and 2 are collected,
				// index stops at 3 on the list end, and the cross-hair id is then read from item
				// 4.
				if (tvs[0].TypeCode == (short)LispDataType.ListBegin)
				{
					for (; tvs[index].TypeCode == 5006; index++)
						tmbrIds.Add((ObjectId)tvs[index].Value);
				}
				var xhairId = new ObjectId();
				var horLineId = new ObjectId();
				// A nil argument leaves the id as the default null ObjectId, so callers can omit
				// the cross-hair or the horizontal line.
				if (tvs[index + 1].TypeCode != (short)LispDataType.Nil)
					xhairId = (ObjectId)tvs[index + 1].Value;
				if (tvs[index + 2].TypeCode != (short)LispDataType.Nil)
					horLineId = (ObjectId)tvs[index + 2].Value;

				// In the two-id trace, the point, the cut height and the total height are items 6,
				// 7 and 8.
				var secPoint = WTypedValues.GetPoint3d(tvs[index + 3]);

				double cut_z = WTypedValues.GetDouble(tvs[index + 4]);

				double totalH = WTypedValues.GetDouble(tvs[index + 5]);


				new WallSections().GenerateWallSections(tmbrIds, xhairId, horLineId, secPoint, cut_z, totalH);
			}
			catch
			{
				// Any wrong type or missing item ends up here, so Lisp always gets nil from this
				// function.
				Globals.Ed.WriteMessage("\nError input types: ");
			}
			return null;
		}

		[LispFunction("GetNumberAutoCADProcess", "GetNumberAutoCADProcessID")]
		public object GetNumberAutoCADProcess(ResultBuffer args)
		{
			// get the running acad process
			var acadProcs = Process.GetProcessesByName("acad");
			// Counts every running process named "acad", including the one running this code, so
			// an open session gives at least 1.
			return acadProcs.Count();
		}

		[LispFunction("tools:getVisualStyle", "toolsgvsID")]
		public int GetVisualStyle(ResultBuffer args)
		{
			int ret = 0;
			using (Globals.NewTrans())
			{
				try
				{
					// CVPORT holds the number of the current viewport, and that number selects the
					// graphics view whose visual style is read.
					int cvport = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CVPORT"));
					using (var system_manager = Globals.Ed.Document.GraphicsManager)
					{
						using (var gs_view = system_manager.GetCurrentAcGsView(cvport))
						{

							// A view without a visual style gives 0. Any exception also leaves ret
							// at 0, so 0 can mean either case.
							if (gs_view.VisualStyle == null)
							{
								ret = 0;
							}
							else
							{
								ret = (int)gs_view.VisualStyle.Type;
							}
						}
					}

				}
				catch
				{
				}
			}
			return ret;
		}

		[CommandMethod("tws3d:assortment")]
		public void AssertDialogTest()
		{
			// tws3d:assortment
			var demo = new AssortmentForm();
			// Opens the form modally without any licence or activation check.
			demo.ShowDialog();
		}


		[CommandMethod("tws3d:mplot")]

		public void MultiPlot()
		{
			// Runs only when the MULTIPLOT module appears in the Lisp symbol read by CheckLicence
			// below.
			if (CheckLicence("MULTIPLOT"))
			{

				var plot_preview = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("BACKGROUNDPLOT"));
				// With BACKGROUNDPLOT at 0, plotting runs in the foreground, so each plot finishes
				// before the call that started it returns. The earlier value is kept in
				// plot_preview.
				Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("BACKGROUNDPLOT", 0);
				Acad.ShowModalWindow(new frmMultiPlot());
			}
			else
			{
				MessageBox.Show("You don't have licence to use this command.\nContact Example Software B.V. (call 000 000 000)");
			}
		}


		[CommandMethod("TestSetPlate")]
		public void TestSetPlate()
		{
			// The command does nothing unless Activate.Activated is true.
			if (!Activate.Activated)
				return;
			ResultBuffer ext_data = null;
			FENDATIX.Wood.WH_WOOD_910.FrmSetPlate demo = new FENDATIX.Wood.WH_WOOD_910.FrmSetPlate();
			// SetDialog receives a null buffer here. The fixed values are assigned afterwards, so
			// they are the last values set before the form is shown.
			demo.SetDialog(ext_data);
			demo.material_main = "12 mm Fermacell                      1200x3600";
			demo.code_main = "1";
			demo.layer_main = "F1";
			demo.material = "12 mm Fermacell                      1200x3600";
			demo.code = "kantstuk";
			demo.depth = 171;
			demo.flat = "TOP";
			demo.layer = "UITZETTEN";
			demo.nodim = 0;
			demo.proc = 1;
			demo.ShowDialog();
		}

		[CommandMethod("TestShow120")]
		public void TestShow120()
		{
			// An empty buffer is passed, and every sample value is set before FillDialog runs on
			// them.
			var parent_data = new ResultBuffer();
			var demo = new FENDATIX.Wood.WH_WOOD_120.FrmWindow();
			demo.SetDialog(parent_data);
			demo.material = "010";
			demo.code = "1";
			demo.B = 140;
			demo.H = 38;
			demo.L_BotYes = 1;
			demo.L_KYes = 0;
			demo.L_TopYes = 0;
			demo.L_VerCntL = 1;
			demo.L_VerCntR = 1;
			demo.L_TopCnt = 1;
			demo.L_BottomCnt = 1;
			demo.lmaterial = "010";
			demo.lcode = "1";
			demo.Bl = 140;
			demo.Hl = 38;
			demo.lint_num = 2;
			demo.cfg_det.desc_B = "";
			demo.cfg_det.desc_L = "";
			demo.cfg_det.desc_R = "";
			demo.cfg_det.desc_T = "";
			demo.sirka = 600;
			demo.vyska = 900;
			demo.side_l = 1;
			demo.side_r = 1;
			demo.bot_ver_l_num = 1;
			demo.bot_ver_r_num = 1;
			demo.pruch_ld = 0;
			demo.pruch_rd = 0;
			demo.pruch_lh = 0;
			demo.pruch_rh = 0;
			demo.front_lw_over = 5;
			demo.front_rw_over = 5;
			demo.front_tw_over = 5;
			demo.front_bw_over = 5;
			demo.back_lw_over = 5;
			demo.back_rw_over = 5;
			demo.back_tw_over = 5;
			demo.back_bw_over = 5;
			demo.kantstukken.lt_corn = "h_goes_thru";
			demo.kantstukken.lb_corn = "h_goes_thru";
			demo.kantstukken.rt_corn = "h_goes_thru";
			demo.kantstukken.rb_corn = "h_goes_thru";
			demo.kantstukken.l_side.draw = 1;
			demo.kantstukken.l_side.type_mat = "plate";
			demo.kantstukken.l_side.code = "1";
			demo.kantstukken.l_side.art_nr = "12 mm Fermacell                      2440x3600";
			demo.kantstukken.l_side.B = 100;
			demo.kantstukken.l_side.H = 12;
			demo.kantstukken.l_side.l_gap = 0;
			demo.kantstukken.l_side.r_gap = 0;
			demo.kantstukken.l_side.t_gap = 5;
			demo.kantstukken.l_side.b_gap = 20;
			demo.kantstukken.r_side.draw = 1;
			demo.kantstukken.r_side.type_mat = "plate";
			demo.kantstukken.r_side.code = "1";
			demo.kantstukken.r_side.art_nr = "12 mm Fermacell                      2440x3600";
			demo.kantstukken.r_side.B = 100;
			demo.kantstukken.r_side.H = 12;
			demo.kantstukken.r_side.l_gap = 0;
			demo.kantstukken.r_side.r_gap = 0;
			demo.kantstukken.r_side.t_gap = 5;
			demo.kantstukken.r_side.b_gap = 20;
			demo.kantstukken.t_side.draw = 1;
			demo.kantstukken.t_side.type_mat = "plate";
			demo.kantstukken.t_side.code = "1";
			demo.kantstukken.t_side.art_nr = "12 mm Fermacell                      2440x3600";
			demo.kantstukken.t_side.B = 100;
			demo.kantstukken.t_side.H = 12;
			demo.kantstukken.t_side.l_gap = 5;
			demo.kantstukken.t_side.r_gap = 5;
			demo.kantstukken.t_side.t_gap = 0;
			demo.kantstukken.t_side.b_gap = 0;
			demo.kantstukken.b_side.draw = 0;
			demo.kantstukken.b_side.type_mat = "timber";
			demo.kantstukken.b_side.code = "1";
			demo.kantstukken.b_side.art_nr = "010";
			demo.kantstukken.b_side.B = 89;
			demo.kantstukken.b_side.H = 10;
			demo.kantstukken.b_side.l_gap = 10;
			demo.kantstukken.b_side.r_gap = 10;
			demo.kantstukken.b_side.t_gap = 0;
			demo.kantstukken.b_side.b_gap = 0;

			// FillDialog comes after all the assignments above, so it sees the complete sample
			// set.
			demo.FillDialog();
			demo.ShowDialog();
		}

		[CommandMethod("TestShow110")]
		public void TestShow110()
		{
			// Same pattern as TestShow120: empty buffer, fixed sample values, then FillDialog and
			// the modal show.
			var parent_data = new ResultBuffer();
			var demo = new FENDATIX.Wood.WH_WOOD_110.FrmPanel();
			demo.SetDialog(parent_data);
			demo.name = "WAND 01";
			demo.X = 120;
			demo.Y = -800;
			demo.copies = 1;
			demo.copies_mirr = 0;
			demo.Bf = 140;
			demo.Hf = 38;
			demo.fmaterial = "010";
			demo.fcode = "1";
			demo.cfg_det.desc_B = "";
			demo.cfg_det.desc_L = "";
			demo.cfg_det.desc_R = "";
			demo.cfg_det.desc_T = "";
			demo.cfg_frm.le_H = 38;
			demo.cfg_frm.le_B = 89;
			demo.cfg_frm.ri_B = 0;
			demo.cfg_frm.ri_H = 0;
			demo.cfg_frm.bott_B = 0;
			demo.cfg_frm.bott_H = 0;
			demo.cfg_frm.top_B = 0;
			demo.cfg_frm.top_H = 0;
			demo.cfg_frm.le_art_nr = "010";
			demo.cfg_frm.ri_art_nr = "010";
			demo.cfg_frm.bott_art_nr = "010";
			demo.cfg_frm.top_art_nr = "010";
			demo.cfg_frm.le_code = "1";
			demo.cfg_frm.ri_code = "1";
			demo.cfg_frm.bott_code = "1";
			demo.cfg_frm.top_code = "1";
			demo.cfg_frm.im11 = "lhr11_1";
			demo.cfg_frm.im21 = "lsx11_1";
			demo.cfg_frm.im31 = "ldr11_1";
			demo.cfg_frm.im12 = "hsx_1";
			demo.cfg_frm.im32 = "dsx11_1";
			demo.cfg_frm.im13 = "rhr11_1";
			demo.cfg_frm.im23 = "rsx11_1";
			demo.cfg_frm.im33 = "rdr11_1";
			demo.cfg_frm.top_tip = 7;
			demo.cfg_frm.ends = "Shapes";
			demo.plate_layers.F1.draw = 1;
			demo.plate_layers.F1.mater = "12 mm Fermacell                      1200x3600";
			demo.plate_layers.F1.mat_size_x = 1200;
			demo.plate_layers.F1.mat_size_y = 3600;
			demo.plate_layers.F1.rot = 0;
			demo.plate_layers.F1.auto_rot = 1;
			demo.plate_layers.F1.ignore_holes = 0;
			demo.plate_layers.F1.l_over = -5;
			demo.plate_layers.F1.r_over = -5;
			demo.plate_layers.F1.t_over = -5;
			demo.plate_layers.F1.b_over = -5;
			demo.plate_layers.F1.offset2LA1 = 0;
			demo.plate_layers.F1.gapH = 5;
			demo.plate_layers.F1.gapV = 5;
			demo.plate_layers.F1.code = "1";

			demo.plate_layers.F2.draw = 0;
			demo.plate_layers.F2.mater = "12 mm GIPSKARTON                     1200x2500";
			demo.plate_layers.F2.mat_size_x = 1200;
			demo.plate_layers.F2.mat_size_y = 2500;
			demo.plate_layers.F2.rot = 0;
			demo.plate_layers.F2.auto_rot = 0;
			demo.plate_layers.F2.ignore_holes = 0;
			demo.plate_layers.F2.l_over = 0;
			demo.plate_layers.F2.r_over = 0;
			demo.plate_layers.F2.t_over = 0;
			demo.plate_layers.F2.b_over = 0;
			demo.plate_layers.F2.offset2LA1 = 0;
			demo.plate_layers.F2.gapH = 0;
			demo.plate_layers.F2.gapV = 0;
			demo.plate_layers.F2.code = "";

			demo.plate_layers.B1.draw = 1;
			demo.plate_layers.B1.mater = "12 mm Fermacell                      1200x3600";
			demo.plate_layers.B1.mat_size_x = 1200;
			demo.plate_layers.B1.mat_size_y = 3600;
			demo.plate_layers.B1.rot = 0;
			demo.plate_layers.B1.auto_rot = 1;
			demo.plate_layers.B1.ignore_holes = 0;
			demo.plate_layers.B1.l_over = -5;
			demo.plate_layers.B1.r_over = -5;
			demo.plate_layers.B1.t_over = -5;
			demo.plate_layers.B1.b_over = -5;
			demo.plate_layers.B1.offset2LA1 = 0;
			demo.plate_layers.B1.gapH = 5;
			demo.plate_layers.B1.gapV = 5;
			demo.plate_layers.B1.code = "1";

			demo.plate_layers.B2.draw = 0;
			demo.plate_layers.B2.mater = "12 mm GIPSKARTON                     1200x2500";
			demo.plate_layers.B2.mat_size_x = 1200;
			demo.plate_layers.B2.mat_size_y = 2500;
			demo.plate_layers.B2.rot = 0;
			demo.plate_layers.B2.auto_rot = 0;
			demo.plate_layers.B2.ignore_holes = 0;
			demo.plate_layers.B2.l_over = 0;
			demo.plate_layers.B2.r_over = 0;
			demo.plate_layers.B2.t_over = 0;
			demo.plate_layers.B2.b_over = 0;
			demo.plate_layers.B2.offset2LA1 = 0;
			demo.plate_layers.B2.gapH = 0;
			demo.plate_layers.B2.gapV = 0;
			demo.plate_layers.B2.code = "";

			demo.B = 140;
			demo.H = 38;
			demo.material = "010";
			demo.code = "1";
			demo.B_supp = 140;
			demo.H_supp = 38;
			demo.material_supp = "010";
			demo.code_supp = "1";
			demo.B_main = 140;
			demo.H_main = 38;
			demo.material_main = "010";
			demo.code_main = "1";
			demo.xctc = 2;
			demo.ends = "Shapes";
			demo.double_supp = 0;
			demo.WOOD_DENSITY = 320;
			demo.PLATES_DENSITY = 1200;
			demo.ISOLATION_DENSITY = 70;
			demo.ISOLATION_THICKNESS = 140;
			demo.FillDialog();
			demo.ShowDialog();
		}



		[LispFunction("AccessoryInsert", "AccessoryInsertID")]
		public object AccessoryInsert(ResultBuffer args)
		{
			return null;
		}


		[LispFunction("AccessoryImport", "AccessoryImportID")]
		public object AccessoryImport(ResultBuffer args)
		{
			return null;

		}

		[LispFunction("AccessoryImportGroup", "AccessoryImportGroupID")]
		public object AccessoryImportGroup(ResultBuffer args)
		{
			return args;
		}

		[LispFunction("SetAccessoryLength", "SetAccessoryLengthID")]
		public object SetAccessoryLength(ResultBuffer args)
		{
			return null;
		}

		[LispFunction("SetAccessory", "SetAccessoryID")]
		public object SetAccessory(ResultBuffer args)
		{
			return null;
		}

		/// <summary>
		/// Uses the ShowDialog helper below, so the form can close for picks in the drawing and
		/// reopen before Result is returned.
		/// </summary>
		[LispFunction("ShowRFEF", "RFEFID")]
		public object ShowRFEF(ResultBuffer args)
		{
			var frm = new Frm_RF_EF();
			ShowDialog(frm, args);
			return frm.Result;
		}

		/// <summary>
		/// Runs SetDialog, then SetControls, then a modal show. While the form exits with
		/// ReReadScreen, the user is prompted in the drawing according to MeasureType, and the form
		/// is shown again. The loop ends at the first exit with any other code.
		/// </summary>
		private void ShowDialog(IDialog frm, ResultBuffer args)
		{
			frm.SetDialog(args);
			frm.SetControls();
			frm.ShowDialog();

			while (frm.ExitCode == Globals.ExitCode.ReReadScreen)
			{
				// Traced: the user asks for a linear measure, the form exits with ReReadScreen,
				// and the user picks two points 2500 apart. SetValue(2500f) runs and the form
				// reopens.
				if (frm.MeasureType == "linear")
				{
					var dist = Global.Globals.Ed.GetDistance(new PromptDistanceOptions(
						"\n\nSpecify first point"));
					if (dist.Status == PromptStatus.OK)
						frm.SetValue((float)dist.Value);
				}
				if (frm.MeasureType == "angular")
				{
					// GetAngle returns radians, so SetValue receives the angle in radians cast to
					// float.
					var angl = Global.Globals.Ed.GetAngle(
						new PromptAngleOptions("\n\nSpecify first point"));
					// If a prompt is cancelled, SetValue is skipped and the form reopens with its
					// previous value.
					if (angl.Status == PromptStatus.OK)
						frm.SetValue((float)angl.Value);
				}
				frm.ShowDialog();
			}
		}

		private bool CheckLicence(string module_name)
		{
			Document doc = Acad.DocumentManager.MdiActiveDocument;
			try
			{
				// The allowed modules come from a global AutoLISP symbol in the active document.
				// If that symbol is not set, the method returns false.
				var workedModules = doc.GetLispSymbol("##TWS3DBIM-ALLOWED-MODULES");
				if (workedModules != null)
				{
					// The test is a case-insensitive substring match. Traced: a symbol value of
					// "multiplot,rfef" passes for "MULTIPLOT".
					if (((string)workedModules).ToUpper().Contains(module_name.ToUpper()))
						return true;
					return false;
				}
				return false;
			}
			catch (Autodesk.AutoCAD.Runtime.Exception)
			{
				// An AutoCAD runtime exception while reading the symbol counts as no licence and
				// returns false.
				return false;
			}
		}
	}
}
