using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_110.Comunication;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
	public class UcFrameConstruction : UserControl, ICfgDet, IStructureProperty
	{
		public delegate void DlgDoubleChange();

		public delegate void DlgRedrawFrameSupp();

		public delegate void DlgRedrawFrameTip();

		private float scaleX;

		private float scaleY;

		private const int ST = 120;

		private const int T1 = 75;

		private const int T2 = 950;

		private const int T3 = 1328;

		private const int T4 = 1860;

		private const int T5 = 2580;

		private const int L1 = 90;

		private const int L2 = 1330;

		private const int L21 = 1350;

		private const int L3 = 2880;

		private const int L4 = 4650;

		private const int L41 = 4690;

		private const int L5 = 5560;

		private bool _cboFDSelected;

		private bool _cboFBSelected;

		private bool _cboFLSelected;

		private bool _cboFTSelected;

		private bool _cboFRSelected;

		private IContainer components = null;

		private TextBox txtDetDescT;

		private TextBox txtDetDescR;

		private TextBox txtDetDescB;

		private TextBox txtDetDescL;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICfgFrm CfgFrm { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float OST { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float PenWidth { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CboFDSelected
		{
			get
			{
				return _cboFDSelected;
			}
			set
			{
				_cboFDSelected = value;
				if (value)
				{
					_cboFBSelected = false;
					_cboFLSelected = false;
					_cboFRSelected = false;
					_cboFTSelected = false;
					Marked = false;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CboFBSelected
		{
			get
			{
				return _cboFBSelected;
			}
			set
			{
				_cboFBSelected = value;
				if (value)
				{
					_cboFDSelected = false;
					_cboFLSelected = false;
					_cboFRSelected = false;
					_cboFTSelected = false;
					Marked = true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CboFLSelected
		{
			get
			{
				return _cboFLSelected;
			}
			set
			{
				_cboFLSelected = value;
				if (value)
				{
					_cboFBSelected = false;
					_cboFDSelected = false;
					_cboFRSelected = false;
					_cboFTSelected = false;
					Marked = true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CboFTSelected
		{
			get
			{
				return _cboFTSelected;
			}
			set
			{
				_cboFTSelected = value;
				if (value)
				{
					_cboFBSelected = false;
					_cboFDSelected = false;
					_cboFLSelected = false;
					_cboFRSelected = false;
					Marked = true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CboFRSelected
		{
			get
			{
				return _cboFRSelected;
			}
			set
			{
				_cboFRSelected = value;
				if (value)
				{
					_cboFBSelected = false;
					_cboFDSelected = false;
					_cboFLSelected = false;
					_cboFTSelected = false;
					Marked = true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Marked { get; set; }

		public event DlgDoubleChange RightDoubleChange;

		public event DlgDoubleChange LeftDoubleChange;

		public event DlgDoubleChange TopDoubleChange;

		public event DlgDoubleChange BottomDoubleChange;

		public event DlgRedrawFrameSupp RedrawFrameSupp;

		public event DlgRedrawFrameTip RedrawFrameTip;

		public UcFrameConstruction()
		{
			InitializeComponent();
			PenWidth = 20f;
			OST = 120f * (float)Math.Cos(Math.PI / 4.0) + 5f;
			CfgFrm = new EmpthyCfgFrm();
			scaleX = (float)Width * 1f / 640f;
			scaleY = (float)Height * 1f / 307f;
		}

		private void UcFrameConstruction_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			graphics.CompositingQuality = CompositingQuality.HighQuality;
			graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.ScaleTransform(scaleX * 1f / 10f, scaleY * 1f / 10f);
			graphics.Clear(Color.Black);
			DrawFBottom(Marked, graphics);
			DrawFLeft(Marked, graphics);
			DrawFTop(Marked, graphics);
			DrawFRight(Marked, graphics);
		}

		private void DrawFBottom(bool marked, Graphics g)
		{
			TimberShape timberShape = new TimberShape();
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num8 = 0f;
			float num9 = 0f;
			float num10 = 0f;
			float num11 = 0f;
			float num12 = 0f;
			switch (CfgFrm.DsxIm32)
			{
			case 1:
				num = 2880f;
				num2 = 2880f;
				num3 = (float)(2460 - CfgFrm.DoubIm32Bottom * 120);
				num4 = num3;
				num5 = (float)(1740 - CfgFrm.DoubIm32Bottom * 120);
				num6 = num5;
				num7 = 2880f;
				num8 = 2880f;
				break;
			case 2:
				num = (float)(2760 - CfgFrm.DoubIm32Bottom * 120);
				num2 = num;
				num3 = 2580f;
				num4 = 2580f;
				num5 = 1860f;
				num6 = 1860f;
				num7 = num;
				num8 = num;
				break;
			case 3:
				num = 2880f;
				num2 = 2640f;
				num3 = 2460f;
				num4 = num3;
				num5 = 1860f;
				num6 = 1620f;
				num7 = 2760f;
				num8 = num7;
				break;
			case 4:
				num = 2760f;
				num2 = 2640f;
				num3 = 2580f;
				num4 = 2460f;
				num5 = 1860f;
				num6 = 1740f;
				num7 = 2760f;
				num8 = 2640f;
				break;
			case 5:
				num = 2880f;
				num2 = 2760f;
				num3 = 2460f;
				num4 = 2340f;
				num5 = 1740f;
				num6 = 1620f;
				num7 = 2880f;
				num8 = 2760f;
				break;
			case 6:
				num = 2760f;
				num2 = num;
				num3 = 2580f;
				num4 = 2340f;
				num5 = 1740f;
				num6 = num5;
				num7 = 2880f;
				num8 = 2640f;
				break;
			}
			switch (CfgFrm.LDRIm31)
			{
			case 1:
				num9 = 1330f;
				num10 = 1210f;
				break;
			case 2:
				num9 = 1330f + 1.5f * (120f + 120f * (float)CfgFrm.DoubIm21Left);
				num10 = num9 - 120f;
				break;
			case 3:
				if (CfgFrm.DoubIm32Bottom == 0)
				{
					num9 = 1510f;
				}
				else
				{
					num9 = 1330f;
					num10 = 1330f + 120f * (1.5f * (float)CfgFrm.DoubIm21Left + 0.5f);
				}
				break;
			case 4:
				num9 = 1510f;
				num10 = num9 + 60f;
				break;
			case 5:
				num9 = 1330f;
				num10 = 1390f;
				break;
			case 6:
				num9 = 1510f;
				num10 = num9 - 120f;
				break;
			}
			switch (CfgFrm.RDRIm33)
			{
			case 1:
				num11 = 4650f;
				num12 = 4770f;
				break;
			case 2:
				num11 = 4650f - 1.5f * (120f + 120f * (float)CfgFrm.DoubIm23Right);
				num12 = num11 + 120f;
				break;
			case 3:
				if (CfgFrm.DoubIm32Bottom == 0)
				{
					num11 = 4470f;
				}
				else
				{
					num11 = 4650f;
					num12 = 4650f - 120f * (1.5f * (float)CfgFrm.DoubIm23Right + 0.5f);
				}
				break;
			case 4:
				num11 = 4470f;
				num12 = num11 - 60f;
				break;
			case 5:
				num11 = 4650f;
				num12 = 4590f;
				break;
			case 6:
				num11 = 4470f;
				num12 = num11 + 120f;
				break;
			}
			Color color = Color.White;
			Color color2 = Color.White;
			if (marked)
			{
				if (CboFBSelected)
				{
					color = Color.Red;
					color2 = Color.Red;
				}
			}
			timberShape.p1 = new PointF(num9 - 120f, 2460f);
			timberShape.p2 = new PointF(num, 2460f);
			timberShape.p1H = new PointF(num9, 2580f);
			timberShape.p2H = new PointF(num, 2580f);
			timberShape.Color = color;
			PaintTimber(timberShape, CfgFrm.ends, g);
			timberShape.p1 = new PointF(2880f, num3);
			timberShape.p2 = new PointF(2880f, num5);
			timberShape.p1H = new PointF(2760f, num3);
			timberShape.p2H = new PointF(2760f, num5);
			timberShape.Color = color;
			PaintTimber(timberShape, CfgFrm.ends, g);
			timberShape.p1 = new PointF(num7, 1740f);
			timberShape.p2 = new PointF(num11 + 120f, 1740f);
			timberShape.p1H = new PointF(num7, 1860f);
			timberShape.p2H = new PointF(num11, 1860f);
			timberShape.Color = color;
			PaintTimber(timberShape, CfgFrm.ends, g);
			if (CfgFrm.DoubIm32Bottom == 1)
			{
				timberShape.p1 = new PointF(num10 - 120f, 2340f);
				timberShape.p2 = new PointF(num2, 2340f);
				timberShape.p1H = new PointF(num10, 2460f);
				timberShape.p2H = new PointF(num2, 2460f);
				timberShape.Color = color2;
				PaintTimber(timberShape, CfgFrm.ends, g);
				timberShape.p1 = new PointF(2760f, num4);
				timberShape.p2 = new PointF(2760f, num6);
				timberShape.p1H = new PointF(2640f, num4);
				timberShape.p2H = new PointF(2640f, num6);
				timberShape.Color = color2;
				PaintTimber(timberShape, CfgFrm.ends, g);
				timberShape.p1 = new PointF(num8, 1620f);
				timberShape.p2 = new PointF(num12 + 120f, 1620f);
				timberShape.p1H = new PointF(num8, 1740f);
				timberShape.p2H = new PointF(num12, 1740f);
				timberShape.Color = color2;
				PaintTimber(timberShape, CfgFrm.ends, g);
			}
		}

		private void DrawFLeft(bool marked, Graphics g)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num8 = 0f;
			float num9 = 0f;
			float num11 = 0f;
			float num12 = 0f;
			float num13 = 0f;
			float num14 = 0f;
			float num15 = 0f;
			float num16 = 0f;
			float num17 = 0f;
			switch (CfgFrm.LDRIm31)
			{
			case 1:
				num2 = (float)(1210 - 120 * CfgFrm.DoubIm32Bottom);
				num = (float)(2460 - 120 * CfgFrm.DoubIm32Bottom);
				num4 = num2 + 180f;
				num3 = num;
				break;
			case 2:
				num2 = 1330f;
				num = 2580f;
				num4 = num2 + 180f;
				num3 = 2580f;
				break;
			case 3:
				if (CfgFrm.DoubIm32Bottom == 0)
				{
					num2 = 1330f;
					num = 2580f;
					num4 = num2 + 60f;
					num3 = 2460f;
				}
				else
				{
					num2 = 1210f;
					num = 2460f;
					num4 = num2 + 180f;
					num3 = num;
				}
				break;
			case 4:
				num2 = 1330f;
				num = 2580f;
				num4 = num2 + 60f;
				num3 = 2460f;
				break;
			case 5:
				num2 = 1210f;
				num = 2460f;
				num4 = 1270f;
				num3 = num - 120f;
				break;
			case 6:
				num2 = 1330f;
				num = 2580f;
				num4 = 1270f;
				num3 = 2340f;
				break;
			}
			switch (CfgFrm.LSXIm21)
			{
			case 1:
				num5 = 90f + OST + OST * (float)CfgFrm.DoubIm21Left;
				num6 = 1328f + OST + OST * (float)CfgFrm.DoubIm21Left;
				num7 = num5 + OST;
				num8 = num6 - OST;
				num9 = 90f;
				num14 = 1328f;
				num11 = 90f + OST;
				num16 = 1328f + OST;
				break;
			case 2:
				num5 = 90f;
				num6 = 1328f;
				num7 = 90f + OST + 5f;
				num8 = 1328f - OST;
				num9 = 90f + OST + OST * (float)CfgFrm.DoubIm21Left;
				num14 = 1328f - OST - OST * (float)CfgFrm.DoubIm21Left;
				num11 = num9 + OST;
				num16 = num14 + OST;
				break;
			case 3:
				num5 = 90f + OST;
				num6 = 1328f + OST;
				num7 = num5 + OST;
				num8 = 1328f;
				num9 = 90f;
				num14 = 1328f;
				num11 = 90f + 3f * OST;
				num16 = 1328f - OST;
				break;
			case 4:
				num5 = 90f;
				num6 = 1328f;
				num7 = 90f + 2f * OST;
				num8 = 1328f;
				num9 = 90f + OST;
				num14 = 1328f - OST;
				num11 = 90f + 3f * OST;
				num16 = num14;
				break;
			case 5:
				num5 = 90f + OST;
				num6 = 1328f + OST;
				num7 = 90f + 3f * OST;
				num8 = 1328f + OST;
				num9 = 90f;
				num14 = 1328f;
				num11 = 90f + 2f * OST;
				num16 = 1328f;
				break;
			case 6:
				num5 = 90f;
				num6 = 1328f;
				num7 = 90f + 3f * OST;
				num8 = 1328f + OST;
				num9 = 90f + OST;
				num14 = 1328f - OST;
				num11 = 90f + 2f * OST;
				num16 = 1328f;
				break;
			}
			switch (CfgFrm.LHRIm11)
			{
			case 1:
				num15 = (float)(1230 - 120 * CfgFrm.DoubIm12Top);
				num13 = (float)(195 + 120 * CfgFrm.DoubIm12Top);
				num17 = num15 + 180f;
				num12 = num13;
				break;
			case 2:
				num15 = 1350f;
				num13 = 75f;
				num17 = num15 + 180f;
				num12 = num13;
				break;
			case 3:
				if (CfgFrm.DoubIm12Top == 0)
				{
					num15 = 1350f;
					num13 = 75f;
					num17 = num15 + 60f;
					num12 = 195f;
				}
				else
				{
					num15 = 1230f;
					num13 = 195f;
					num17 = num15 + 180f;
					num12 = num13;
				}
				break;
			case 4:
				num15 = 1350f;
				num13 = 75f;
				num17 = 1410f;
				num12 = 195f;
				break;
			case 5:
				num15 = 1230f;
				num13 = 195f;
				num17 = 1290f;
				num12 = 315f;
				break;
			case 6:
				num15 = 1350f;
				num13 = 75f;
				num17 = 1290f;
				num12 = 315f;
				break;
			}
			Color color = Color.White;
			Color color2 = Color.White;
			if (marked)
			{
				if (CboFLSelected)
				{
					color = Color.Red;
					color2 = Color.Red;
				}
			}
			TimberShape timberShape = new TimberShape();
			timberShape.p1 = new PointF(num2 + 180f, num);
			timberShape.p2 = new PointF(num5 + OST, num6 - OST);
			timberShape.p1H = new PointF(num2, num);
			timberShape.p2H = new PointF(num5, num6);
			timberShape.Color = color;
			PaintTimber(timberShape, "Shapes", g);
			timberShape.p1 = new PointF(num9 + OST, num14 + OST);
			timberShape.p2 = new PointF(num15 + 180f, num13);
			timberShape.p1H = new PointF(num9, num14);
			timberShape.p2H = new PointF(num15, num13);
			timberShape.Color = color;
			PaintTimber(timberShape, "Shapes", g);
			if (CfgFrm.DoubIm21Left == 1)
			{
				timberShape.p1 = new PointF(num4 + 180f, num3);
				timberShape.p2 = new PointF(num7 + OST, num8 - OST);
				timberShape.p1H = new PointF(num4, num3);
				timberShape.p2H = new PointF(num7, num8);
				timberShape.Color = color2;
				PaintTimber(timberShape, "Shapes", g);
				timberShape.p1 = new PointF(num11 + OST, num16 + OST);
				timberShape.p2 = new PointF(num17 + 180f, num12);
				timberShape.p1H = new PointF(num11, num16);
				timberShape.p2H = new PointF(num17, num12);
				timberShape.Color = color2;
				PaintTimber(timberShape, "Shapes", g);
			}
		}

		private void DrawFTop(bool marked, Graphics g)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			switch (CfgFrm.LHRIm11)
			{
			case 1:
				num = 1350f;
				num3 = 1230f;
				break;
			case 2:
				num = (float)(1350 + 180 * (1 + CfgFrm.DoubIm21Left));
				num3 = num - 120f;
				break;
			case 3:
				if (CfgFrm.DoubIm12Top == 0)
				{
					num = 1530f;
				}
				else
				{
					num = 1350f;
					num3 = 1350f + 120f * (0.5f + 1.5f * (float)CfgFrm.DoubIm21Left);
				}
				break;
			case 4:
				num = 1530f;
				num3 = 1590f;
				break;
			case 5:
				num = 1350f;
				num3 = 1410f;
				break;
			case 6:
				num = 1530f;
				num3 = 1410f;
				break;
			}
			switch (CfgFrm.RHRIm13)
			{
			case 1:
				num2 = 4690f;
				num4 = 4810f;
				break;
			case 2:
				num2 = 4690f - 180f * (float)(1 + CfgFrm.DoubIm23Right);
				num4 = num2 + 120f;
				break;
			case 3:
				if (CfgFrm.DoubIm12Top == 0)
				{
					num2 = 4510f;
				}
				else
				{
					num2 = 4690f;
					num4 = 4690f - 120f * (0.5f + 1.5f * (float)CfgFrm.DoubIm23Right);
				}
				break;
			case 4:
				num2 = 4510f;
				num4 = 4450f;
				break;
			case 5:
				num2 = 4690f;
				num4 = 4630f;
				break;
			case 6:
				num2 = 4510f;
				num4 = 4630f;
				break;
			}
			Color color = Color.White;
			Color color2 = Color.White;
			if (marked)
			{
				if (CboFTSelected)
				{
					color = Color.Red;
					color2 = Color.Red;
				}
			}
			Pen pen = new Pen(new SolidBrush(color), PenWidth);
			Pen pen2 = new Pen(new SolidBrush(color2), PenWidth);
			g.DrawLine(pen, num, 75f, num2, 75f);
			g.DrawLine(pen, num2, 75f, num2 + 120f, 195f);
			g.DrawLine(pen, num2 + 120f, 195f, num - 120f, 195f);
			g.DrawLine(pen, num - 120f, 195f, num, 75f);
			if (CfgFrm.DoubIm12Top == 1)
			{
				g.DrawLine(pen2, num3, 195f, num4, 195f);
				g.DrawLine(pen2, num4, 195f, num4 + 120f, 315f);
				g.DrawLine(pen2, num4 + 120f, 315f, num3 - 120f, 315f);
				g.DrawLine(pen2, num3 - 120f, 315f, num3, 195f);
			}
		}

		private void DrawFRight(bool marked, Graphics g)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num8 = 0f;
			float num9 = 0f;
			float num10 = 0f;
			float num11 = 0f;
			float num12 = 0f;
			float num13 = 0f;
			float num14 = 0f;
			float num15 = 0f;
			float num16 = 0f;
			switch (CfgFrm.RDRIm33)
			{
			case 1:
				num5 = (float)(4650 + 120 * (1 + CfgFrm.DoubIm32Bottom));
				num = (float)(1860 - 120 * (1 + CfgFrm.DoubIm32Bottom));
				num7 = num5 - 180f;
				num3 = num;
				break;
			case 2:
				num5 = 4650f;
				num = 1860f;
				num7 = 4470f;
				num3 = 1860f;
				break;
			case 3:
				if (CfgFrm.DoubIm32Bottom == 0)
				{
					num5 = 4650f;
					num = 1860f;
					num7 = 4590f;
					num3 = 1740f;
				}
				else
				{
					num5 = 4770f;
					num = 1740f;
					num7 = 4590f;
					num3 = 1740f;
				}
				break;
			case 4:
				num5 = 4650f;
				num = 1860f;
				num7 = 4590f;
				num3 = 1740f;
				break;
			case 5:
				num5 = 4770f;
				num = 1740f;
				num7 = 4710f;
				num3 = 1620f;
				break;
			case 6:
				num5 = 4650f;
				num = 1860f;
				num7 = 4710f;
				num3 = 1620f;
				break;
			}
			switch (CfgFrm.RSXIm23)
			{
			case 1:
				num2 = 5560f - OST * (float)(1 + CfgFrm.DoubIm23Right);
				num6 = 950f + OST * (float)(1 + CfgFrm.DoubIm23Right);
				num4 = 5560f - OST * (float)(2 + CfgFrm.DoubIm23Right);
				num8 = 950f + OST * (float)CfgFrm.DoubIm23Right;
				num16 = 5560f;
				num12 = 950f;
				num15 = 5560f - OST;
				num14 = 950f + OST;
				break;
			case 2:
				num2 = 5560f;
				num6 = 950f;
				num4 = 5560f - OST;
				num8 = 950f - OST;
				num16 = 5560f - OST * (float)(1 + CfgFrm.DoubIm23Right);
				num12 = 950f - OST * (float)(1 + CfgFrm.DoubIm23Right);
				num15 = 5560f - 3f * OST;
				num14 = 950f - OST;
				break;
			case 3:
				num2 = 5560f - OST;
				num6 = 950f + OST;
				num4 = 5560f - 2f * OST;
				num8 = 950f;
				num16 = 5560f;
				num12 = 950f;
				num15 = 5560f - 3f * OST;
				num14 = 950f - OST;
				break;
			case 4:
				num2 = 5560f;
				num6 = 950f;
				num4 = 5560f - 2f * OST;
				num8 = 950f;
				num16 = 5560f - OST;
				num12 = 950f - OST;
				num15 = 5560f - 3f * OST;
				num14 = 950f - OST;
				break;
			case 5:
				num2 = 5560f - OST;
				num6 = 950f + OST;
				num4 = 5560f - 3f * OST;
				num8 = 950f + OST;
				num16 = 5560f;
				num12 = 950f;
				num15 = 5560f - 2f * OST;
				num14 = 950f;
				break;
			case 6:
				num2 = 5560f;
				num6 = 950f;
				num4 = 5560f - 3f * OST;
				num8 = 950f + OST;
				num16 = 5560f - OST;
				num12 = 950f - OST;
				num15 = 5560f - 2f * OST;
				num14 = 950f;
				break;
			}
			switch (CfgFrm.RHRIm13)
			{
			case 1:
				num9 = (float)(4690 + 120 * (1 + CfgFrm.DoubIm12Top));
				num10 = (float)(75 + 120 * (1 + CfgFrm.DoubIm12Top));
				num11 = num9 - 180f;
				num13 = num10;
				break;
			case 2:
				num9 = 4690f;
				num10 = 75f;
				num11 = 4510f;
				num13 = 75f;
				break;
			case 3:
				if (CfgFrm.DoubIm12Top == 0)
				{
					num9 = 4690f;
					num10 = 75f;
					num11 = 4630f;
					num13 = 195f;
				}
				else
				{
					num9 = 4810f;
					num10 = 195f;
					num11 = 4630f;
					num13 = 195f;
				}
				break;
			case 4:
				num9 = 4690f;
				num10 = 75f;
				num11 = 4630f;
				num13 = 195f;
				break;
			case 5:
				num9 = 4810f;
				num10 = 195f;
				num11 = 4750f;
				num13 = 315f;
				break;
			case 6:
				num9 = 4690f;
				num10 = 75f;
				num11 = 4750f;
				num13 = 315f;
				break;
			}
			Color color = Color.White;
			Color color2 = Color.White;
			if (marked)
			{
				if (CboFRSelected)
				{
					color = Color.Red;
					color2 = Color.Red;
				}
			}
			Pen pen = new Pen(new SolidBrush(color), PenWidth);
			Pen pen2 = new Pen(new SolidBrush(color2), PenWidth);
			g.DrawLine(pen, num2, num6, num5, num);
			g.DrawLine(pen, num5, num, num5 - 180f, num);
			g.DrawLine(pen, num5 - 180f, num, num2 - OST, num6 - OST);
			g.DrawLine(pen, num2 - OST, num6 - OST, num2, num6);
			g.DrawLine(pen, num16, num12, num16 - OST, num12 + OST);
			g.DrawLine(pen, num16 - OST, num12 + OST, num9 - 180f, num10);
			g.DrawLine(pen, num9 - 180f, num10, num9, num10);
			g.DrawLine(pen, num9, num10, num16, num12);
			if (CfgFrm.DoubIm23Right == 1)
			{
				g.DrawLine(pen2, num4, num8, num7, num3);
				g.DrawLine(pen2, num7, num3, num7 - 180f, num3);
				g.DrawLine(pen2, num7 - 180f, num3, num4 - OST, num8 - OST);
				g.DrawLine(pen2, num4 - OST, num8 - OST, num4, num8);
				g.DrawLine(pen2, num15, num14, num15 - OST, num14 + OST);
				g.DrawLine(pen2, num15 - OST, num14 + OST, num11 - 180f, num13);
				g.DrawLine(pen2, num11 - 180f, num13, num11, num13);
				g.DrawLine(pen2, num11, num13, num15, num14);
			}
		}

		private void PaintTimber(TimberShape timb, string ends, Graphics g)
		{
			Pen pen = new Pen(new SolidBrush(timb.Color), PenWidth);
			g.DrawLine(pen, timb.p1.X, timb.p1.Y, timb.p2.X, timb.p2.Y);
			g.DrawLine(pen, timb.p2.X, timb.p2.Y, timb.p2H.X, timb.p2H.Y);
			g.DrawLine(pen, timb.p2H.X, timb.p2H.Y, timb.p1H.X, timb.p1H.Y);
			g.DrawLine(pen, timb.p1H.X, timb.p1H.Y, timb.p1.X, timb.p1.Y);
		}

		private void UcFrameConstruction_MouseUp(object sender, MouseEventArgs e)
		{
			switch (e.Button)
			{
			case MouseButtons.Left:
				if ((float)e.X >= 210f * scaleX && (float)e.X <= 382f * scaleX && (float)e.Y >= 139f * scaleY)
				{
					CfgFrm.DsxIm32 = CheckConnDSX(CfgFrm.DsxIm32 + 1);
				}
				else if ((float)e.X < 210f * scaleX && (float)e.Y >= 195f * scaleY)
				{
					CfgFrm.LDRIm31 = CheckConnLDR(CfgFrm.LDRIm31 + 1);
				}
				else if ((float)e.X > 382f * scaleX && (float)e.Y >= 147f * scaleY)
				{
					CfgFrm.RDRIm33 = CheckConnRDR(CfgFrm.RDRIm33 + 1);
				}
				else if ((float)e.X <= 66f * scaleX && (float)e.Y >= 66f * scaleY && (float)e.Y <= 199f * scaleY)
				{
					CfgFrm.LSXIm21 = CheckConnLSX(CfgFrm.LSXIm21 + 1);
				}
				else if ((float)e.X < 210f * scaleX && (float)e.Y < 66f * scaleY)
				{
					CfgFrm.LHRIm11 = CheckConnLHR(CfgFrm.LHRIm11 + 1);
					if (this.RedrawFrameSupp != null)
					{
						this.RedrawFrameSupp();
					}
				}
				else if ((float)e.X > 382f * scaleX && (float)e.Y >= 60f * scaleY && (float)e.Y < 147f * scaleY)
				{
					CfgFrm.RSXIm23 = CheckConnRSX(CfgFrm.RSXIm23 + 1);
				}
				else if ((float)e.X > 382f * scaleX && (float)e.Y < 60f * scaleY)
				{
					CfgFrm.RHRIm13 = CheckConnRHR(CfgFrm.RHRIm13 + 1);
					if (this.RedrawFrameSupp != null)
					{
						this.RedrawFrameSupp();
					}
				}
				break;
			case MouseButtons.Right:
				if ((float)e.X >= 133f * scaleX && (float)e.X <= 476f * scaleX && (float)e.Y >= 150f * scaleY)
				{
					CfgFrm.DoubIm32Bottom = 1 - CfgFrm.DoubIm32Bottom;
					CfgFrm.LDRIm31 = CheckConnLDR(CfgFrm.LDRIm31);
					CfgFrm.RDRIm33 = CheckConnRDR(CfgFrm.RDRIm33);
					CfgFrm.DsxIm32 = CheckConnDSX(CfgFrm.DsxIm32);
					if (this.BottomDoubleChange != null)
					{
						this.BottomDoubleChange();
					}
				}
				else if ((float)e.X < 133f * scaleX)
				{
					CfgFrm.DoubIm21Left = 1 - CfgFrm.DoubIm21Left;
					CfgFrm.TopTip = CheckConnTopTip(CfgFrm.TopTip);
					CfgFrm.LSXIm21 = CheckConnLSX(CfgFrm.LSXIm21);
					CfgFrm.LDRIm31 = CheckConnLDR(CfgFrm.LDRIm31);
					CfgFrm.LHRIm11 = CheckConnLHR(CfgFrm.LHRIm11);
					if (this.RedrawFrameSupp != null)
					{
						this.RedrawFrameSupp();
					}
					if (this.LeftDoubleChange != null)
					{
						this.LeftDoubleChange();
					}
				}
				else if ((float)e.X >= 133f * scaleX && (float)e.X <= 469f * scaleX && (float)e.Y <= 40f * scaleY)
				{
					CfgFrm.DoubIm12Top = 1 - CfgFrm.DoubIm12Top;
					CfgFrm.LHRIm11 = CheckConnLHR(CfgFrm.LHRIm11);
					CfgFrm.RHRIm13 = CheckConnRHR(CfgFrm.RHRIm13);
					if (this.RedrawFrameSupp != null)
					{
						this.RedrawFrameSupp();
					}
					if (this.TopDoubleChange != null)
					{
						this.TopDoubleChange();
					}
				}
				else if ((float)e.X > 469f * scaleX && (float)e.Y >= 7f * scaleY && (float)e.Y <= 186f * scaleY)
				{
					CfgFrm.DoubIm23Right = 1 - CfgFrm.DoubIm23Right;
					CfgFrm.RSXIm23 = CheckConnRSX(CfgFrm.RSXIm23);
					CfgFrm.RDRIm33 = CheckConnRDR(CfgFrm.RDRIm33);
					CfgFrm.RHRIm13 = CheckConnRHR(CfgFrm.RHRIm13);
					CfgFrm.TopTip = CheckConnTopTip(CfgFrm.TopTip);
					if (this.RedrawFrameSupp != null)
					{
						this.RedrawFrameSupp();
					}
					if (this.RightDoubleChange != null)
					{
						this.RightDoubleChange();
					}
				}
				if (this.RedrawFrameTip != null)
				{
					this.RedrawFrameTip();
				}
				break;
			}
			Refresh();
		}

		public void Chceck()
		{
			CfgFrm.LDRIm31 = CheckConnLDR(CfgFrm.LDRIm31);
			CfgFrm.RDRIm33 = CheckConnRDR(CfgFrm.RDRIm33);
			CfgFrm.DsxIm32 = CheckConnDSX(CfgFrm.DsxIm32);
			CfgFrm.LSXIm21 = CheckConnLSX(CfgFrm.LSXIm21);
			CfgFrm.LHRIm11 = CheckConnLHR(CfgFrm.LHRIm11);
			CfgFrm.RHRIm13 = CheckConnRHR(CfgFrm.RHRIm13);
			CfgFrm.RSXIm23 = CheckConnRSX(CfgFrm.RSXIm23);
			CfgFrm.TopTip = CheckConnTopTip(CfgFrm.TopTip);
		}

		private int CheckConnDSX(int code)
		{
			if (CfgFrm.DoubIm32Bottom == 1)
			{
				if (code > 6)
				{
					code = 1;
				}
			}
			else if (code > 2)
			{
				code = 1;
			}
			return code;
		}

		private int CheckConnLSX(int code)
		{
			if (CfgFrm.DoubIm21Left == 1)
			{
				if (code > 6)
				{
					code = 1;
				}
			}
			else if (code > 2)
			{
				code = 1;
			}
			return code;
		}

		private int CheckConnRSX(int code)
		{
			if (CfgFrm.DoubIm23Right == 1)
			{
				if (code > 6)
				{
					code = 1;
				}
			}
			else if (code > 2)
			{
				code = 1;
			}
			return code;
		}

		private int CheckConnLDR(int code)
		{
			return CheckConn(code, CfgFrm.DoubIm21Left, CfgFrm.DoubIm32Bottom);
		}

		public int CheckConnTopTip(int code)
		{
			return CheckConn(code, CfgFrm.DoubIm21Left, CfgFrm.DoubIm23Right);
		}

		private int CheckConnRDR(int code)
		{
			return CheckConn(code, CfgFrm.DoubIm23Right, CfgFrm.DoubIm32Bottom);
		}

		private int CheckConnRHR(int code)
		{
			return CheckConn(code, CfgFrm.DoubIm23Right, CfgFrm.DoubIm12Top);
		}

		private int CheckConnLHR(int code)
		{
			return CheckConn(code, CfgFrm.DoubIm21Left, CfgFrm.DoubIm12Top);
		}

		private int CheckConn(int code, int doub1, int doub2)
		{
			bool flag = doub1 > 0;
			bool flag2 = doub2 > 0;
			int num = 0;
			if (flag && flag2)
			{
				num = 6;
			}
			if (flag && !flag2)
			{
				num = 3;
			}
			if (!flag && flag2)
			{
				num = 3;
			}
			if (!flag && !flag2)
			{
				num = 2;
			}
			if (code > num)
			{
				code = 1;
			}
			return code;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string desc_L
		{
			get
			{
				return txtDetDescL.Text;
			}
			set
			{
				txtDetDescL.Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string desc_R
		{
			get
			{
				return txtDetDescR.Text;
			}
			set
			{
				txtDetDescR.Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string desc_B
		{
			get
			{
				return txtDetDescB.Text;
			}
			set
			{
				txtDetDescB.Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string desc_T
		{
			get
			{
				return txtDetDescT.Text;
			}
			set
			{
				txtDetDescT.Text = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtDetDescT = new System.Windows.Forms.TextBox();
			this.txtDetDescR = new System.Windows.Forms.TextBox();
			this.txtDetDescB = new System.Windows.Forms.TextBox();
			this.txtDetDescL = new System.Windows.Forms.TextBox();
			base.SuspendLayout();
			this.txtDetDescT.Location = new System.Drawing.Point(268, 5);
			this.txtDetDescT.Name = "txtDetDescT";
			this.txtDetDescT.Size = new System.Drawing.Size(49, 20);
			this.txtDetDescT.TabIndex = 0;
			this.txtDetDescR.Location = new System.Drawing.Point(483, 46);
			this.txtDetDescR.Name = "txtDetDescR";
			this.txtDetDescR.Size = new System.Drawing.Size(49, 20);
			this.txtDetDescR.TabIndex = 1;
			this.txtDetDescB.Location = new System.Drawing.Point(351, 166);
			this.txtDetDescB.Name = "txtDetDescB";
			this.txtDetDescB.Size = new System.Drawing.Size(49, 20);
			this.txtDetDescB.TabIndex = 2;
			this.txtDetDescL.Location = new System.Drawing.Point(48, 68);
			this.txtDetDescL.Name = "txtDetDescL";
			this.txtDetDescL.Size = new System.Drawing.Size(49, 20);
			this.txtDetDescL.TabIndex = 3;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.txtDetDescL);
			base.Controls.Add(this.txtDetDescB);
			base.Controls.Add(this.txtDetDescR);
			base.Controls.Add(this.txtDetDescT);
			base.DoubleBuffered = true;
			base.Name = "UcFrameConstruction";
			base.Size = new System.Drawing.Size(640, 307);
			base.Paint += new System.Windows.Forms.PaintEventHandler(UcFrameConstruction_Paint);
			base.MouseUp += new System.Windows.Forms.MouseEventHandler(UcFrameConstruction_MouseUp);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
