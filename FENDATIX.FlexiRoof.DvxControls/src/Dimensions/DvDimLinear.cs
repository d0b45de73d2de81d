/*
 * Draws a linear dimension between StartPoint and EndPoint, offset to DimPoint, in horizontal,
 * vertical or slanted form: gray extension lines, the dimension line, arrowheads pointing in or
 * out, and the bound parameter's value as text. LoadData must run first: it reads the XML,
 * resolves Param, creates the edit button, computes TextPosition through PrepareTextLocation, and
 * builds the pens and brush that all three draw methods use. The text is rendered into a
 * transparent bitmap and copied onto the target at TextPosition. Unless the dimension is locked,
 * an edit button covering the text is registered with the view's clickable package.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using FENDATIX.FlexiRoof.DvxControls.Common;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Clickable;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.DvxControls.Entities.Dimensions
{
	public class DvDimLinear : DvLine
	{
		/// <summary>
		/// Offsets StartPoint and EndPoint perpendicular to their direction by DimPoint's distance
		/// from the segment, giving p3 and p4. It then draws extension lines to them, the dimension
		/// line between them with arrows, and the text rotated to the line's angle.
		/// </summary>
		private void DrawSlanted(Graphics g)
		{
			PointF p1 = StartPoint.Point;
			PointF p2 = EndPoint.Point;
			PointF p3;
			PointF p4;
			// length is the distance VectorMath reports from DimPoint to the segment p1–p2; p3
			// receives its output point, is used in the side test below, and is then overwritten.
			float length = VectorMath.FindDistanceToSegment(DimPoint.Point, p1, p2, out p3);
			PointF pointF = DvPoint.Polar(p3, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
			// If stepping length from p3 at +90° lands on DimPoint within 0.01, both ends are
			// offset to that side; otherwise they go to the -90° side. PrepareTextLocation repeats
			// this test, so its p3 and p4 match these.
			if (Math.Abs(pointF.X - DimPoint.X) < 0.01 && Math.Abs(pointF.Y - DimPoint.Y) < 0.01)
			{
				p3 = DvPoint.Polar(StartPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
				p4 = DvPoint.Polar(EndPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
			}
			else
			{
				p3 = DvPoint.Polar(StartPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) - (float)Math.PI / 2f, length);
				p4 = DvPoint.Polar(EndPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) - (float)Math.PI / 2f, length);
			}
			g.DrawLine(pg, p1, p3);
			g.DrawLine(pg, p2, p4);
			AdjustableArrowCap adjustableArrowCap = new AdjustableArrowCap(4f, 3f, isFilled: true);
			LineCap startCap;
			LineCap endCap;
			adjustableArrowCap.GetStrokeCaps(out startCap, out endCap);
			// The line is drawn twice: first with the 4×3 filled custom arrow cap at both ends,
			// then with the stroke caps taken from that cap, which replace the custom caps on p.
			if (!ArrowsOutside)
			{
				p.CustomStartCap = adjustableArrowCap;
				p.CustomEndCap = adjustableArrowCap;
				g.DrawLine(p, p3, p4);
				p.StartCap = startCap;
				p.EndCap = endCap;
				g.DrawLine(p, p3, p4);
			}
			else
			{
				g.DrawLine(p, p3, p4);
				float angle = DvPoint.AngleBetween(p3, p4);
				// -15 when p4 is not left of p3 (dx ≥ 0) or lies straight left (dx < 0, dy = 0);
				// +15 only when dx < 0 and dy ≠ 0. E.g. p3=(0,0), p4=(100,0) gives -15. The stub
				// at p4 uses the same rule with p3 and p4 swapped.
				float stubLength = ((!(p4.X - p3.X < 0f) || !(p4.Y - p3.Y < 0f)) && (!(p4.X - p3.X < 0f) || !(p4.Y - p3.Y > 0f))) ? (-15f) : 15f;
				PointF p5 = DvPoint.Polar(p3, angle, stubLength);
				// Each outside stub is drawn twice, first with the custom arrow cap at its start
				// point, then with the plain stroke cap.
				p.CustomStartCap = adjustableArrowCap;
				g.DrawLine(p, p3, p5);
				p.StartCap = startCap;
				g.DrawLine(p, p3, p5);
				angle = DvPoint.AngleBetween(p4, p3);
				stubLength = ((!(p3.X - p4.X < 0f) || !(p3.Y - p4.Y < 0f)) && (!(p3.X - p4.X < 0f) || !(p3.Y - p4.Y > 0f))) ? (-15f) : 15f;
				p5 = DvPoint.Polar(p4, angle, stubLength);
				p.CustomStartCap = adjustableArrowCap;
				g.DrawLine(p, p4, p5);
				p.StartCap = startCap;
				g.DrawLine(p, p4, p5);
			}
			if (Param != null)
			{
				SizeF sizeF = g.MeasureString(Param.GetValueInString(), font);
				// Skipped when either measured side is zero, since a Bitmap cannot be created with
				// a zero dimension.
				if (sizeF.Width != 0f && sizeF.Height != 0f)
				{
					Bitmap bitmap = new Bitmap((int)sizeF.Width, (int)sizeF.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					graphics.Clear(Color.Transparent);
					// The -1 Y scale flips the text vertically, and MirrorY flips it horizontally
					// as well. The translation, applied first, moves the flipped text back inside
					// the bitmap: x → W − x under MirrorY and y → H − y, where W and H are the
					// text size.
					graphics.Transform = new Matrix(view.MirrorY ? (-1) : 1, 0f, 0f, -1f, 0f, 0f);
					graphics.TranslateTransform(view.MirrorY ? (-sizeF.Width) : 0f, 0f - sizeF.Height);
					// The text is drawn in pure green (0,255,0) on the transparent background.
					using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 255, 0)))
					{
						graphics.DrawString(Param.GetValueInString(), font, textBrush, 0f, 0f);
					}
					graphics.Dispose();
					// g is moved to TextPosition and rotated there; afterwards the rotation and
					// then the translation are undone in reverse order, so g's transform is
					// restored for later drawing.
					g.TranslateTransform(TextPosition.X, TextPosition.Y);
					// EditButton.Rotation was set from TextRotation in PrepareTextLocation, so
					// both paths give the same angle; dimensions without a button compute it here.
					float rotation = (EditButton != null) ? EditButton.Rotation : TextRotation();
					if (rotation > 180f)
					{
						rotation -= 180f;
					}
					g.RotateTransform(rotation);
					g.DrawImage(bitmap, 0, 0);
					bitmap.Dispose();
					g.RotateTransform(0f - rotation);
					g.TranslateTransform(0f - TextPosition.X, 0f - TextPosition.Y);
				}
			}
		}

		/// <summary>
		/// The slanted text's angle in degrees, from StartPoint to EndPoint, folded to keep the text
		/// readable, e.g. 120° becomes -60°. Draw later folds values above 180° the same way.
		/// </summary>
		private float TextRotation()
		{
			float rotation = (float)(DvPoint.AngleBetween(StartPoint, EndPoint) * 180f / Math.PI);
			if (rotation > 90f)
			{
				rotation -= 180f;
			}
			return rotation;
		}

		/// <summary>
		/// Vertical form: extension lines run horizontally from each end to DimPoint.X, the
		/// dimension line is vertical at DimPoint.X, and the arrowheads are 5-unit triangles filled
		/// with pb.
		/// </summary>
		private void DrawVertical(Graphics g)
		{
			g.DrawLine(pg, StartPoint.Point, new PointF(DimPoint.X, StartPoint.Y));
			g.DrawLine(pg, EndPoint.Point, new PointF(DimPoint.X, EndPoint.Y));
			g.DrawLine(p, new PointF(DimPoint.X, StartPoint.Y), new PointF(DimPoint.X, EndPoint.Y));
			if (Param != null)
			{
				SizeF sizeF = g.MeasureString(Param.GetValueInString(), font);
				if (sizeF.Width != 0f && sizeF.Height != 0f)
				{
					// Width and height are swapped because the text is drawn a quarter turn
					// rotated, running along the bitmap's height.
					Bitmap bitmap = new Bitmap((int)sizeF.Height, (int)sizeF.Width);
					Graphics graphics = Graphics.FromImage(bitmap);
					graphics.Clear(Color.Transparent);
					graphics.Transform = new Matrix(view.MirrorY ? (-1) : 1, 0f, 0f, -1f, 0f, 0f);
					// The -90° rotation is applied before the flip, so a text point (x, y) lands
					// at (y, x). Under MirrorY, after the translation below, it lands at (H − y,
					// x), which keeps it inside the H-wide, W-tall bitmap.
					graphics.RotateTransform(-90f);
					if (view.MirrorY)
					{
						graphics.TranslateTransform(0f, 0f - sizeF.Height);
					}
					using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 255, 0)))
					{
						graphics.DrawString(Param.GetValueInString(), font, textBrush, 0f, 0f);
					}
					graphics.Dispose();
					g.DrawImage(bitmap, TextPosition);
					bitmap.Dispose();
				}
			}
			PointF pointF;
			PointF pointF2;
			PointF pointF3;
			// Inside arrows: each tip lies on an extension line, with its base 5 units toward the
			// other end. E.g. StartPoint.Y=0, EndPoint.Y=100, DimPoint.X=50 gives the start
			// triangle (50,0), (55,5), (45,5).
			if (!ArrowsOutside)
			{
				pointF = new PointF(DimPoint.X, StartPoint.Y);
				pointF2 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X + 5f, StartPoint.Y - 5f) : new PointF(DimPoint.X + 5f, StartPoint.Y + 5f));
				pointF3 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X - 5f, StartPoint.Y - 5f) : new PointF(DimPoint.X - 5f, StartPoint.Y + 5f));
				g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
				pointF = new PointF(DimPoint.X, EndPoint.Y);
				pointF2 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X + 5f, EndPoint.Y + 5f) : new PointF(DimPoint.X + 5f, EndPoint.Y - 5f));
				pointF3 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X - 5f, EndPoint.Y + 5f) : new PointF(DimPoint.X - 5f, EndPoint.Y - 5f));
				g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
				return;
			}
			// Outside arrows: the triangles sit beyond the span with their tips pointing inward,
			// and each is followed by a 10-unit tail away from the span. With the same example,
			// the start triangle is (50,0), (55,-5), (45,-5) and its tail runs from y=0 to y=-10.
			pointF = new PointF(DimPoint.X, StartPoint.Y);
			pointF2 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X + 5f, StartPoint.Y + 5f) : new PointF(DimPoint.X + 5f, StartPoint.Y - 5f));
			pointF3 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X - 5f, StartPoint.Y + 5f) : new PointF(DimPoint.X - 5f, StartPoint.Y - 5f));
			g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
			g.DrawLine(p, DimPoint.X, StartPoint.Y, DimPoint.X, (!(StartPoint.Y - EndPoint.Y < 0f)) ? (StartPoint.Y + 10f) : (StartPoint.Y - 10f));
			pointF = new PointF(DimPoint.X, EndPoint.Y);
			pointF2 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X + 5f, EndPoint.Y - 5f) : new PointF(DimPoint.X + 5f, EndPoint.Y + 5f));
			pointF3 = ((!(StartPoint.Y - EndPoint.Y < 0f)) ? new PointF(DimPoint.X - 5f, EndPoint.Y - 5f) : new PointF(DimPoint.X - 5f, EndPoint.Y + 5f));
			g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
			g.DrawLine(p, DimPoint.X, EndPoint.Y, DimPoint.X, (!(StartPoint.Y - EndPoint.Y < 0f)) ? (EndPoint.Y - 10f) : (EndPoint.Y + 10f));
		}

		/// <summary>
		/// Horizontal counterpart of DrawVertical: the extension lines run vertically to
		/// DimPoint.Y, the text bitmap is unrotated, and the arrow and tail tests compare X instead
		/// of Y.
		/// </summary>
		private void DrawHorizontal(Graphics g)
		{
			g.DrawLine(pg, StartPoint.Point, new PointF(StartPoint.X, DimPoint.Y));
			g.DrawLine(pg, EndPoint.Point, new PointF(EndPoint.X, DimPoint.Y));
			g.DrawLine(p, new PointF(StartPoint.X, DimPoint.Y), new PointF(EndPoint.X, DimPoint.Y));
			if (Param != null)
			{
				SizeF sizeF = g.MeasureString(Param.GetValueInString(), font);
				if (sizeF.Height != 0f && sizeF.Width != 0f)
				{
					Bitmap bitmap = new Bitmap((int)sizeF.Width, (int)sizeF.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					graphics.Clear(Color.Transparent);
					graphics.Transform = new Matrix(view.MirrorY ? (-1) : 1, 0f, 0f, -1f, 0f, 0f);
					graphics.TranslateTransform(view.MirrorY ? (-sizeF.Width) : 0f, 0f - sizeF.Height);
					using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 255, 0)))
					{
						graphics.DrawString(Param.GetValueInString(), font, textBrush, 0f, 0f);
					}
					graphics.Dispose();
					g.DrawImage(bitmap, TextPosition);
					bitmap.Dispose();
				}
			}
			PointF pointF;
			PointF pointF2;
			PointF pointF3;
			// E.g. StartPoint.X=0, EndPoint.X=100, DimPoint.Y=20 gives the inside start triangle
			// (0,20), (5,25), (5,15); the outside one is (0,20), (-5,25), (-5,15), with a tail to
			// x=-10.
			if (!ArrowsOutside)
			{
				pointF = new PointF(StartPoint.X, DimPoint.Y);
				pointF2 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(StartPoint.X - 5f, DimPoint.Y + 5f) : new PointF(StartPoint.X + 5f, DimPoint.Y + 5f));
				pointF3 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(StartPoint.X - 5f, DimPoint.Y - 5f) : new PointF(StartPoint.X + 5f, DimPoint.Y - 5f));
				g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
				pointF = new PointF(EndPoint.X, DimPoint.Y);
				pointF2 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(EndPoint.X + 5f, DimPoint.Y + 5f) : new PointF(EndPoint.X - 5f, DimPoint.Y + 5f));
				pointF3 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(EndPoint.X + 5f, DimPoint.Y - 5f) : new PointF(EndPoint.X - 5f, DimPoint.Y - 5f));
				g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
				return;
			}
			pointF = new PointF(StartPoint.X, DimPoint.Y);
			pointF2 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(StartPoint.X + 5f, DimPoint.Y + 5f) : new PointF(StartPoint.X - 5f, DimPoint.Y + 5f));
			pointF3 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(StartPoint.X + 5f, DimPoint.Y - 5f) : new PointF(StartPoint.X - 5f, DimPoint.Y - 5f));
			g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
			g.DrawLine(p, StartPoint.X, DimPoint.Y, (!(StartPoint.X - EndPoint.X < 0f)) ? (StartPoint.X + 10f) : (StartPoint.X - 10f), DimPoint.Y);
			pointF = new PointF(EndPoint.X, DimPoint.Y);
			pointF2 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(EndPoint.X - 5f, DimPoint.Y + 5f) : new PointF(EndPoint.X + 5f, DimPoint.Y + 5f));
			pointF3 = ((!(StartPoint.X - EndPoint.X < 0f)) ? new PointF(EndPoint.X - 5f, DimPoint.Y - 5f) : new PointF(EndPoint.X + 5f, DimPoint.Y - 5f));
			g.FillPolygon(pb, new PointF[3] { pointF, pointF2, pointF3 });
			g.DrawLine(p, EndPoint.X, DimPoint.Y, (!(StartPoint.X - EndPoint.X < 0f)) ? (EndPoint.X - 10f) : (EndPoint.X + 10f), DimPoint.Y);
		}

		public DvDimLinear()
		{
		}

		public DvDimLinear(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
		{
			LoadData(dvview, xml, props, package);
		}

		public Color ExtLineColor { get; set; }

		public DvDimAlign Align { get; set; }

		public bool ArrowsOutside { get; set; }

		public float ArrowsOutsideLimit { get; set; }

		public string TextOutside { get; set; }

		public string Text { get; set; }

		public DvPoint DimPoint { get; set; }

		public string ToolTip { get; set; }

		public bool Locked { get; set; }

		public float TextDisplacement { get; set; }

		public DvProperty Param { get; set; }

		public Color TextColor { get; set; }

		public DvClickRectangleArea EditButton { get; protected set; }

		/// <summary>
		/// A 14-pixel Arial font that both measures the text in PrepareTextLocation and draws it,
		/// so text sizes and button outlines agree.
		/// </summary>
		protected Font font = new Font("Arial", 14f, GraphicsUnit.Pixel);

		/// <summary>
		/// Pen for the dimension line and the arrow stubs, created in LoadData; slanted drawing
		/// changes its caps.
		/// </summary>
		private Pen p;

		/// <summary>
		/// Gray pen for the extension lines, with the same weight and dash style as p.
		/// </summary>
		private Pen pg;

		/// <summary>
		/// Fill for the arrowheads, in p's colour.
		/// </summary>
		private SolidBrush pb;

		/// <summary>
		/// The bitmap's top-left corner in horizontal and vertical form, the rotation origin in
		/// slanted form, and the edit button's BasePoint.
		/// </summary>
		protected PointF TextPosition;

		/// <summary>
		/// When false, LoadData creates no edit button and does not compute TextPosition.
		/// </summary>
		protected bool createClick = true;

		/// <summary>
		/// Kept from LoadData for its MirrorY flag, which is read when rendering text.
		/// </summary>
		private DvView view;

		/// <summary>
		/// Draws nothing unless dimensions are shown; Align selects at most one of the three forms.
		/// </summary>
		public override void Draw(Graphics g, bool showDims, bool showClicks)
		{
			if (!showDims)
			{
				return;
			}
			if (Align == DvDimAlign.HORIZONTAL)
			{
				DrawHorizontal(g);
			}
			if (Align == DvDimAlign.VERTICAL)
			{
				DrawVertical(g);
			}
			if (Align == DvDimAlign.SLANTED)
			{
				DrawSlanted(g);
			}
		}

		public override void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
		{
			base.LoadData(dvview, xml, props, package);
			view = dvview;
			// Each optional element falls back to a default when absent: the view's colours,
			// HORIZONTAL, false, 10 or an empty string.
			ExtLineColor = ((xml["ext-line-color"] != null) ? DvColor.Parse(xml["ext-line-color"].Attributes["value"].Value) : dvview.DimExtLineColor);
			// The align value is upper-cased before Enum.Parse, so "slanted" works; a name that is
			// not a DvDimAlign member throws.
			Align = ((xml["align"] == null) ? DvDimAlign.HORIZONTAL : ((DvDimAlign)Enum.Parse(typeof(DvDimAlign), xml["align"].Attributes["value"].Value.ToUpper())));
			// Only the exact lowercase string "true" turns the flag on; "True" or "1" leave it
			// off. The same holds for locked.
			ArrowsOutside = ((xml["arrows-outside"] != null) && xml["arrows-outside"].Attributes["value"].Value == "true");
			ArrowsOutsideLimit = ((xml["arrows-outside-limit"] != null) ? Globals.ParseFloat(xml["arrows-outside-limit"].Attributes["value"].Value) : 10f);
			TextOutside = ((xml["text-outside"] != null) ? xml["text-outside"].Attributes["value"].Value : "");
			Text = ((xml["text"] != null) ? xml["text"].Attributes["value"].Value : "");
			StartPoint = new DvPoint(xml["start-point"]);
			EndPoint = new DvPoint(xml["end-point"]);
			DimPoint = new DvPoint(xml["dim-point"]);
			ToolTip = ((xml["tooltip-text"] != null) ? xml["tooltip-text"].Attributes["value"].Value : "");
			Locked = xml["locked"] != null && xml["locked"].Attributes["value"].Value == "true";
			TextDisplacement = ((xml["text-displacement"] != null) ? Globals.ParseFloat(xml["text-displacement"].Attributes["value"].Value) : 10f);
			// The param-name element is required, since a missing one throws on dereference. An
			// unknown name leaves Param null, which suppresses the text and the edit button
			// outline.
			if (props.ContainsKey(xml["param-name"].Attributes["value"].Value))
			{
				Param = props[xml["param-name"].Attributes["value"].Value];
			}
			TextColor = ((xml["text-color"] != null) ? DvColor.Parse(xml["text-color"].Attributes["value"].Value) : dvview.DimTextColor);
			// LineColor comes from the view, whatever the base class loaded.
			LineColor = dvview.DimLineColor;
			// Order matters: Param is set before CreateEditButton copies it, and the button must
			// exist before PrepareTextLocation adds its outline.
			if (createClick)
			{
				if (!Locked)
				{
					CreateEditButton(dvview, xml, props, package);
				}
				PrepareTextLocation();
			}
			// The pens are built last so they use the final LineColor; LineWeight and LineStyle
			// are inherited state.
			p = new Pen(LineColor);
			p.Width = LineWeight;
			p.DashStyle = LineStyle;
			pg = new Pen(Color.Gray);
			pg.Width = LineWeight;
			pg.DashStyle = LineStyle;
			pb = new SolidBrush(p.Color);
		}

		/// <summary>
		/// Computes TextPosition from the measured text. For unlocked dimensions it also gives the
		/// edit button a text-sized outline, a rotation and a BasePoint there. When the dimension
		/// is not locked, CreateEditButton must have run first.
		/// </summary>
		protected virtual void PrepareTextLocation()
		{
			PointF p = StartPoint.Point;
			PointF p2 = EndPoint.Point;
			PointF p3;
			PointF p4;
			float length = VectorMath.FindDistanceToSegment(DimPoint.Point, p, p2, out p3);
			PointF pointF = DvPoint.Polar(p3, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
			if (Math.Abs(pointF.X - DimPoint.X) < 0.01 && Math.Abs(pointF.Y - DimPoint.Y) < 0.01)
			{
				p3 = DvPoint.Polar(StartPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
				p4 = DvPoint.Polar(EndPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) + (float)Math.PI / 2f, length);
			}
			else
			{
				p3 = DvPoint.Polar(StartPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) - (float)Math.PI / 2f, length);
				p4 = DvPoint.Polar(EndPoint.Point, DvPoint.AngleBetween(StartPoint, EndPoint) - (float)Math.PI / 2f, length);
			}
			// A temporary 100×100 bitmap supplies a Graphics for MeasureString, since LoadData has
			// none.
			Graphics graphics = Graphics.FromImage(new Bitmap(100, 100));
			// With no Param, TextPosition and the button outline are left unset.
			if (Param == null)
			{
				return;
			}
			SizeF sizeF = graphics.MeasureString(Param.GetValueInString(), font);
			switch (Align)
			{
			case DvDimAlign.HORIZONTAL:
				// The text counts as fitting when it is at most 10 units wider than the span, and
				// it is then centred. StartPoint.X=0, EndPoint.X=200 and width 40 give 200 − 40 =
				// 160 > -10, so x = 0 + 200/2 − 20 = 80.
				if (Math.Abs(StartPoint.X - EndPoint.X) - sizeF.Width > -10f)
				{
					TextPosition = new PointF(StartPoint.X - (StartPoint.X - EndPoint.X) / 2f - sizeF.Width / 2f, DimPoint.Y);
				}
				else if (EndPoint.X - StartPoint.X < 0f)
				{
					// Too wide: the text goes beside the span. It ends at EndPoint when DimPoint
					// shares EndPoint's X, and otherwise starts at StartPoint; the branch below
					// mirrors this.
					TextPosition = new PointF((DimPoint.X == EndPoint.X) ? (EndPoint.X - sizeF.Width) : StartPoint.X, DimPoint.Y);
				}
				else
				{
					TextPosition = new PointF((DimPoint.X == StartPoint.X) ? (StartPoint.X - sizeF.Width) : EndPoint.X, DimPoint.Y);
				}
				if (!Locked)
				{
					// Appends a text-sized rectangle at the local origin to the empty polyline
					// CreateEditButton made, so one call per button is expected.
					EditButton.Polyline.AddPoint(new DvPoint(0f, 0f));
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Width, 0f));
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Width, sizeF.Height));
					EditButton.Polyline.AddPoint(new DvPoint(0f, sizeF.Height));
				}
				break;
			case DvDimAlign.VERTICAL:
				if (Math.Abs(StartPoint.Y - EndPoint.Y) - sizeF.Width > -10f)
				{
					// x = DimPoint.X − text height − 1 puts the rotated text just left of the
					// dimension line; y is centred as in the horizontal case.
					TextPosition = new PointF(DimPoint.X - sizeF.Height - 1f, StartPoint.Y - (StartPoint.Y - EndPoint.Y) / 2f - sizeF.Width / 2f);
				}
				else if (EndPoint.Y - StartPoint.Y < 0f)
				{
					TextPosition = new PointF(DimPoint.X - sizeF.Height - 1f, (DimPoint.Y == EndPoint.Y) ? (EndPoint.Y - sizeF.Width) : EndPoint.Y);
				}
				else
				{
					TextPosition = new PointF(DimPoint.X - sizeF.Height - 1f, (DimPoint.Y == StartPoint.Y) ? (StartPoint.Y - sizeF.Width) : EndPoint.Y);
				}
				if (!Locked)
				{
					EditButton.Polyline.AddPoint(new DvPoint(0f, 0f));
					// Height and width swap here to match the rotated bitmap.
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Height, 0f));
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Height, sizeF.Width));
					EditButton.Polyline.AddPoint(new DvPoint(0f, sizeF.Width));
				}
				break;
			case DvDimAlign.SLANTED:
			{
				if (Math.Abs(StartPoint.DistanceToPoint(EndPoint)) - sizeF.Width > -10f)
				{
					float angle = DvPoint.AngleBetween(p3, p4);
					float dist = 0f;
					// Treated as vertical when within 1e-5 radians of ±π/2. Only the downward case
					// (angle < 0) sets a position; the upward case keeps the previous TextPosition.
					if (Math.Abs(Math.Abs(angle) - Math.PI / 2.0) < 1E-05)
					{
						if (angle < 0f)
						{
							dist = StartPoint.DistanceToPoint(EndPoint) / 2f - sizeF.Width / 2f;
							TextPosition = DvPoint.Polar(p3, 0f - angle, 0f - dist);
						}
					}
					else if (angle < 0f)
					{
						// For negative angles, the half span is negated but the half width is
						// still subtracted: span 200 and width 40 give -100 − 20 = -120.
						dist = (0f - StartPoint.DistanceToPoint(EndPoint)) / 2f - sizeF.Width / 2f;
						TextPosition = DvPoint.Polar(p3, angle, dist);
					}
					else
					{
						// An offset along p3→p4 from p3 that centres the text: span 200 and width
						// 40 give dist = 100 − 20 = 80.
						dist = StartPoint.DistanceToPoint(EndPoint) / 2f - sizeF.Width / 2f;
						TextPosition = DvPoint.Polar(p3, angle, dist);
					}
				}
				else
				{
					// When the text does not fit, it starts at p3; p4 would be chosen only for a
					// negative distance.
					TextPosition = ((!(EndPoint.DistanceToPoint(StartPoint) < 0f)) ? p3 : p4);
				}
				if (!Locked)
				{
					EditButton.Polyline.AddPoint(new DvPoint(0f, 0f));
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Width, 0f));
					EditButton.Polyline.AddPoint(new DvPoint(sizeF.Width, sizeF.Height));
					EditButton.Polyline.AddPoint(new DvPoint(0f, sizeF.Height));
					// The button takes the same folded angle that DrawSlanted later reads back
					// from it.
					EditButton.Rotation = TextRotation();
				}
				break;
			}
			}
			if (!Locked)
			{
				// CreateClickPoly runs last, once the outline, rotation and BasePoint are all set.
				EditButton.BasePoint = new DvPoint(TextPosition.X, TextPosition.Y);
				EditButton.CreateClickPoly();
			}
		}

		/// <summary>
		/// Creates an unrotated button with an empty closed outline for PrepareTextLocation to
		/// fill, and shares Param with it. It adds the button to the view's clickable package with
		/// this dimension as its ParentEntity; its Visibility is built without an XML element.
		/// </summary>
		protected virtual void CreateEditButton(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
		{
			EditButton = new DvClickRectangleArea();
			EditButton.Polyline = new DvPolyline();
			EditButton.Polyline.Closed = true;
			EditButton.Rotation = 0f;
			EditButton.Param = Param;
			EditButton.Visibility = new DvVisibility(null, props);
			EditButton.ParentPackage = ParentPackage;
			EditButton.ParentEntity = this;
			dvview.ClickablePackage.Entities.Add(EditButton);
			EditButton.Click += EditButton_Click;
		}

		private void EditButton_Click(DvClickShapeArea area)
		{
		}
	}
}
