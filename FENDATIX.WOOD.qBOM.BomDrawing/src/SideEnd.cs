/*
 * Turns the measurements of one timber end into text labels and draws them with System.Drawing
 * onto a caller-supplied Graphics surface. One constructor takes values that are already text; the
 * other takes numbers, converting the two angles from radians to degrees and formatting everything
 * with the shared BomTimberDrawing format strings. After construction, a caller invokes
 * InsertTextLeft or InsertTextRight. Each one switches on Type, and for Type "2" and "-2" also on
 * TopType, to pick a private layout method. That method writes the chosen fields at fixed pixel
 * positions near the left or the right edge of the drawing.
 */
namespace FENDATIX.WOOD.qBOM.BomDrawing {
    using System.Drawing;

    /// <summary>
    /// Every value is held as a ready-to-draw string, so no formatting happens at draw time. The
    /// drawing methods only read these properties, so changing a property before an Insert call
    /// changes the printed text.
    /// </summary>
    public class SideEnd {
        /// <summary>
        /// Text overload. Type, Alpha, Beta and TopType are stored unchanged. Each of a to e must
        /// be non-null, because calling ToString on a null argument throws NullReferenceException.
        /// This is the only constructor that sets E.
        /// </summary>
        public SideEnd(string type, string alpha, string beta, string a, string b, string c, string d, string e, double inclin, string ti) {
            this.Type = type;
            this.Alpha = alpha;
            this.Beta = beta;
            // Calling ToString on a string returns the same text. Its only effect here is to make
            // a null argument fail at construction rather than at draw time.
            this.A = a.ToString();
            this.B = b.ToString();
            this.C = c.ToString();
            this.D = d.ToString();
            this.E = e.ToString();
            // The decimal cast throws OverflowException for NaN, infinity or values outside the
            // decimal range. Math.Round on a decimal with 0 digits rounds halves to even, so 12.5
            // gives "12°", 13.5 gives "14°" and 12.7 gives "13°".
            this.N = System.Math.Round((decimal)inclin, 0).ToString() + "°";

            // TopType only matters when Type is "2" or "-2", where it chooses between the layouts
            // with and without the inclination label.
            this.TopType = ti;
        }

        /// <summary>
        /// Numeric overload. It has no e parameter, so E is left unassigned and keeps its default
        /// of null. Only layouts "8" and "-8" print E, so they have nothing meaningful to show for
        /// objects built here.
        /// </summary>
        public SideEnd(string type, double alpha, double beta, double a, double b, double c, double d, double inclin, string ti) {
            this.Type = type;
            // Converts radians to degrees before formatting. For example, an alpha of π/4 (0.7854)
            // becomes 45, which is then rendered by ANGLEFORMAT.
            this.Alpha = string.Format(BomTimberDrawing.ANGLEFORMAT, alpha * (180 / System.Math.PI));
            this.Beta = string.Format(BomTimberDrawing.ANGLEFORMAT, beta * (180 / System.Math.PI));
            // A to D are formatted by the length pattern and are not scaled, so they print in
            // whatever unit the caller passes.
            this.A = string.Format(BomTimberDrawing.LENGHTFORMAT, a);
            this.B = string.Format(BomTimberDrawing.LENGHTFORMAT, b);
            this.C = string.Format(BomTimberDrawing.LENGHTFORMAT, c);
            this.D = string.Format(BomTimberDrawing.LENGHTFORMAT, d);
            // Unlike alpha and beta, inclin is formatted as given with no radian conversion.
            // Unlike the text constructor, no "°" is appended, so the printed label depends
            // entirely on ANGLEFORMAT.
            this.N = string.Format(BomTimberDrawing.ANGLEFORMAT, inclin);
            this.TopType = ti;
        }

        /// <summary>
        /// Selects the layout. The recognised values are "2", "-2", "3", "4", "-4", "5", "-5", "6",
        /// "-6", "7", "8", "-8", "9" and "-9". In most paired cases, the minus form places the
        /// labels roughly top-to-bottom flipped compared with the plain form.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Printed by every layout except "5" and "-5".
        /// </summary>
        public string Alpha { get; set; }
        /// <summary>
        /// Beta is printed only by layouts "3" and "7".
        /// </summary>
        public string Beta { get; set; }
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        /// <summary>
        /// Read only by layouts "8" and "-8".
        /// </summary>
        public string E { get; set; }
        /// <summary>
        /// Printed only inside the "Inclination=" label, which appears only when Type is "2" or
        /// "-2" and TopType is "2" or "-2".
        /// </summary>
        public string N { get; set; }

        public string TopType { get; set; }

        /// <summary>
        /// Draws the labels for the left-hand end view, with x positions between 1 and 75 and y
        /// positions between 4 and 90. Every label uses black, BomFonts.Instance.Small and
        /// StringFormat.GenericDefault. The coordinates are the top-left corner of each string, so
        /// long values extend to the right.
        /// </summary>
        public void InsertTextLeft(global::System.Drawing.Graphics img) {
            // A Type that matches no case, including null, "-3" and "-7", falls through the switch
            // and draws nothing, with no error.
            switch (this.Type) {
                case "2":
                    // The inner switch adds an inclination label for TopType "2" or "-2". Any
                    // other TopType, including null, takes the default layout without it.
                    switch (this.TopType) {
                        case "2":
                            this.InsertTextLeft22(img);
                            break;

                        case "-2":
                            this.InsertTextLeft2_2(img);
                            break;

                        default:
                            this.InsertTextLeft2(img);
                            break;
                    }
                    break;

                case "-2":
                    switch (this.TopType) {
                        case "2":
                            this.InsertTextLeft_22(img);
                            break;

                        case "-2":
                            this.InsertTextLeft_2_2(img);
                            break;

                        default:
                            this.InsertTextLeft_2(img);
                            break;
                    }
                    break;

                case "3":
                    this.InsertTextLeft3(img);
                    break;

                case "4":
                    this.InsertTextLeft4(img);
                    break;

                case "-4":
                    this.InsertTextLeft_4(img);
                    break;

                case "5":
                    this.InsertTextLeft5(img);
                    break;

                case "-5":
                    this.InsertTextLeft_5(img);
                    break;

                case "6":
                    this.InsertTextLeft6(img);
                    break;

                case "-6":
                    this.InsertTextLeft_6(img);
                    break;

                case "7":
                    this.InsertTextLeft7(img);
                    break;

                case "8":
                    this.InsertTextLeft8(img);
                    break;

                case "-8":
                    this.InsertTextLeft_8(img);
                    break;

                case "9":
                    this.InsertTextLeft9(img);
                    break;

                case "-9":
                    this.InsertTextLeft_9(img);
                    break;
            }
        }

        /// <summary>
        /// Mirror of layout 9. Alpha moves up to y 35, and C moves from the top (y 15) to the
        /// bottom (y 85). A and B stay at the outer edge (x 1), but their rows are swapped, so A is
        /// now above B.
        /// </summary>
        private void InsertTextLeft_9(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 30, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 60, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 32, 85, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints Alpha on the inner side at (70, 65) and C across the top. B and A are stacked at
        /// the outer edge, B above A.
        /// </summary>
        private void InsertTextLeft9(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 65, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 15, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 30, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 65, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Same six positions family as layout 8, with the vertical order reversed. E is at the top
        /// and A at the bottom, and D, C and B are stacked at x 1 in rows 26, 46 and 68.
        /// </summary>
        private void InsertTextLeft_8(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 65, StringFormat.GenericDefault);
            img.DrawString(this.E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 15, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 26, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 46, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 68, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 80, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints five length values around the outline: A at the top, B to D stacked down the
        /// outer edge in rows roughly 20 pixels apart, and E at the bottom. Alpha goes on the inner
        /// side.
        /// </summary>
        private void InsertTextLeft8(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 10, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 28, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 48, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 70, StringFormat.GenericDefault);
            img.DrawString(this.E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 80, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints only C and A, with no angle, placed low in the view (y 85 and 65).
        /// </summary>
        private void InsertTextLeft_5(global::System.Drawing.Graphics img) {
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 85, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 5, 65, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Top counterpart of layout -5. C is at y 15 and A at y 37, both near the left edge.
        /// </summary>
        private void InsertTextLeft5(global::System.Drawing.Graphics img) {
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 15, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 5, 37, StringFormat.GenericDefault);
        }

        /// <summary>
        /// This is the only layout, together with layout 3, that prints both angles. Alpha is above
        /// Beta on the inner side, and A, B and C are stacked down the outer edge at x 1. No "-7"
        /// case exists, so this layout has no flipped form.
        /// </summary>
        private void InsertTextLeft7(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 35, StringFormat.GenericDefault);
            img.DrawString(this.Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 25, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 48, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Flipped form of layout 6. Alpha moves to y 35, C goes to the top (y 4) and D to the
        /// bottom (y 88), and B drops from y 36 to y 62.
        /// </summary>
        private void InsertTextLeft_6(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 57, 35, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 40, 4, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 15, 62, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 88, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints Alpha at (57, 65) and D at the top. B is near the outer edge and C at the very
        /// bottom (y 90).
        /// </summary>
        private void InsertTextLeft6(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 57, 65, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 5, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 15, 36, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 40, 90, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Flipped form of layout 4. Alpha moves to y 60, and B and A move into the lower half (y
        /// 85 and 67).
        /// </summary>
        private void InsertTextLeft_4(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 60, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 85, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 67, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints Alpha on the inner side, B along the top edge and A just below it near the outer
        /// edge.
        /// </summary>
        private void InsertTextLeft4(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 35, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 5, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 25, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints the two angles, Beta above Alpha, at x 75, and four lengths: D at the top, B and
        /// A down the outer edge, and C at the bottom. No "-3" case exists, so this layout is never
        /// drawn flipped.
        /// </summary>
        private void InsertTextLeft3(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 65, StringFormat.GenericDefault);
            img.DrawString(this.Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 35, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 5, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 25, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 67, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 85, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Default for Type "-2" when TopType is neither "2" nor "-2". It prints only Alpha and A,
        /// with A at the bottom of the view.
        /// </summary>
        private void InsertTextLeft_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 60, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 85, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Produces exactly the same output as InsertTextLeft_2_2. For Type "-2", a TopType of "2"
        /// and of "-2" therefore look identical. Compared with InsertTextLeft_2, Alpha sits further
        /// right (x 75) to make room, and the inclination label is added at the top.
        /// </summary>
        private void InsertTextLeft_22(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 85, StringFormat.GenericDefault);
            // The prefix is concatenated at draw time. N carries "°" only if it came from the text
            // constructor.
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 50, 10, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Identical to InsertTextLeft_22. Any change to one should be copied to the other to keep
        /// the two TopType cases matching.
        /// </summary>
        private void InsertTextLeft_2_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 85, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 50, 10, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Default for Type "2". It is the vertical counterpart of InsertTextLeft_2: Alpha is low
        /// (y 65) and A is at the top (y 15).
        /// </summary>
        private void InsertTextLeft2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 60, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 15, StringFormat.GenericDefault);
        }

        /// <summary>
        /// With Type "2", the inclination label goes at the bottom (y 88), whereas with Type "-2"
        /// it goes at the top (y 10). This keeps it clear of A, which sits at the opposite edge.
        /// </summary>
        private void InsertTextLeft22(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 15, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 50, 88, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Same output as InsertTextLeft22, so for Type "2" the two TopType values draw the same
        /// text in the same places.
        /// </summary>
        private void InsertTextLeft2_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 15, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 50, 88, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Draws the right-hand end view, using the same Type/TopType dispatch and the same fields
        /// as InsertTextLeft, with x positions between 260 and 372. Labels that sit at the outer
        /// edge (x 1) on the left are broadly placed at x 365 to 372 here, and inner labels near x
        /// 70 sit around x 275 to 325. Most y positions match the left counterparts, with a few
        /// small differences.
        /// </summary>
        public void InsertTextRight(global::System.Drawing.Graphics img) {
            // As on the left, an unrecognised Type, including null, draws nothing. Any new Type
            // case must be added here and in InsertTextLeft so that both ends render.
            switch (this.Type) {
                case "2":
                    switch (this.TopType) {
                        case "2":
                            this.InsertTextRight22(img);
                            break;

                        case "-2":
                            this.InsertTextRight2_2(img);
                            break;

                        default:
                            this.InsertTextRight2(img);
                            break;
                    }
                    break;

                case "-2":
                    switch (this.TopType) {
                        case "2":
                            this.InsertTextRight_22(img);
                            break;

                        case "-2":
                            this.InsertTextRight_2_2(img);
                            break;

                        default:
                            this.InsertTextRight_2(img);
                            break;
                    }
                    break;

                case "3":
                    this.InsertTextRight3(img);
                    break;

                case "4":
                    this.InsertTextRight4(img);
                    break;

                case "-4":
                    this.InsertTextRight_4(img);
                    break;

                case "5":
                    this.InsertTextRight5(img);
                    break;

                case "-5":
                    this.InsertTextRight_5(img);
                    break;

                case "6":
                    this.InsertTextRight6(img);
                    break;

                case "-6":
                    this.InsertTextRight_6(img);
                    break;

                case "7":
                    this.InsertTextRight7(img);
                    break;

                case "8":
                    this.InsertTextRight8(img);
                    break;

                case "-8":
                    this.InsertTextRight_8(img);
                    break;

                case "9":
                    this.InsertTextRight9(img);
                    break;

                case "-9":
                    this.InsertTextRight_9(img);
                    break;
            }
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft_9. Alpha sits at y 41 and B at y 70 here, rather
        /// than y 35 and 60 on the left, so the two ends are not exact mirror images.
        /// </summary>
        private void InsertTextRight_9(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 41, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 30, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 70, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 85, StringFormat.GenericDefault);
        }

        private void InsertTextRight9(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 60, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 15, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 30, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft_8, with B to D stacked at x 372. The top label E
        /// starts at x 330, and A at the bottom starts at x 340.
        /// </summary>
        private void InsertTextRight_8(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 65, StringFormat.GenericDefault);
            img.DrawString(this.E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 330, 15, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 26, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 46, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 68, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 80, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft8. A is at the top, E at the bottom, and Alpha at
        /// (280, 35) on the inner side.
        /// </summary>
        private void InsertTextRight8(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 10, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 28, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 48, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 70, StringFormat.GenericDefault);
            img.DrawString(this.E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 330, 80, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft7. The stacked lengths use x 370 here, not the x 372
        /// used by layouts 8 and 9.
        /// </summary>
        private void InsertTextRight7(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 35, StringFormat.GenericDefault);
            img.DrawString(this.Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 25, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 48, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft_6. Alpha is placed at x 325, further in than the
        /// angle labels of the other right-hand layouts.
        /// </summary>
        private void InsertTextRight_6(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 325, 35, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 335, 4, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 62, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 88, StringFormat.GenericDefault);
        }

        private void InsertTextRight6(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 325, 65, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 5, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 36, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 335, 90, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft_5, but A is drawn at y 60 instead of y 65.
        /// </summary>
        private void InsertTextRight_5(global::System.Drawing.Graphics img) {
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 85, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 60, StringFormat.GenericDefault);
        }

        private void InsertTextRight5(global::System.Drawing.Graphics img) {
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 15, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 37, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft_4. B is at y 90 here, compared with y 85 on the
        /// left.
        /// </summary>
        private void InsertTextRight_4(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 60, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 90, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 67, StringFormat.GenericDefault);
        }

        private void InsertTextRight4(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 35, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 5, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 25, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Right counterpart of InsertTextLeft3. The angles are at x 275, and the same fields sit
        /// at the same y positions as on the left.
        /// </summary>
        private void InsertTextRight3(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 275, 65, StringFormat.GenericDefault);
            img.DrawString(this.Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 275, 35, StringFormat.GenericDefault);
            img.DrawString(this.D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 5, StringFormat.GenericDefault);
            img.DrawString(this.B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 25, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 365, 67, StringFormat.GenericDefault);
            img.DrawString(this.C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 85, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Default for Type "-2" on the right. It prints Alpha and A only, with A at the bottom.
        /// </summary>
        private void InsertTextRight_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 315, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 85, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Identical output to InsertTextRight_2_2. Alpha moves in to x 305 and the inclination
        /// label starts at x 260, the leftmost position used on this side.
        /// </summary>
        private void InsertTextRight_22(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 305, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 85, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 260, 10, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Same output as InsertTextRight_22, so both TopType values render identically for Type
        /// "-2".
        /// </summary>
        private void InsertTextRight_2_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 305, 35, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 85, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 260, 10, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Default for Type "2" on the right. Alpha is low (y 65) and A is at the top (y 15).
        /// </summary>
        private void InsertTextRight2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 315, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 15, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Identical to InsertTextRight2_2. The inclination label sits at the bottom (y 88),
        /// opposite A, as in the left-hand Type "2" layouts.
        /// </summary>
        private void InsertTextRight22(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 305, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 15, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 260, 88, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Same output as InsertTextRight22. Edits to one should be mirrored in the other and in
        /// the matching left-hand pair.
        /// </summary>
        private void InsertTextRight2_2(global::System.Drawing.Graphics img) {
            img.DrawString(this.Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 305, 65, StringFormat.GenericDefault);
            img.DrawString(this.A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 15, StringFormat.GenericDefault);
            img.DrawString("Inclination=" + this.N, BomFonts.Instance.Small, new SolidBrush(Color.Black), 260, 88, StringFormat.GenericDefault);
        }
    }
}
