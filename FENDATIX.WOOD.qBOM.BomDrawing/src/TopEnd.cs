/*
 * Writes the dimension labels for one timber end onto a GDI+ drawing. A constructor stores angles
 * and lengths as ready-to-print strings, either taken as given or formatted from numbers.
 * InsertTextLeft and InsertTextRight then pick a layout from the Type string, and for types "2"
 * and "-2" also from SideType, and draw the strings at fixed coordinates. The left layouts use x
 * offsets from 1 to 80 and the right layouts use x offsets from 280 to 375, so the same values can
 * be drawn on either side of one image. Apart from its properties the object keeps no state, and
 * nothing is drawn for a Type that has no case.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
    public class TopEnd
    {
        /// <summary>
        /// Stores label text that is already formatted, without changing it. ToString on a string
        /// returns that same string, so the calls on a to e have one effect: a null argument among
        /// them throws NullReferenceException. The type, alpha and beta arguments may be null.
        /// SideType is not set here and stays null, so types "2" and "-2" built this way take the
        /// plain Left2/Left_2 and Right2/Right_2 layouts unless SideType is assigned later.
        /// </summary>
        public TopEnd(string type, string alpha, string beta, string a, string b, string c, string d, string e)
        {
            this.Type = type;
            this.Alpha = alpha;
            this.Beta = beta;
            this.A = a.ToString();
            this.B = b.ToString();
            this.C = c.ToString();
            this.D = d.ToString();
            this.E = e.ToString();

        }
        /// <summary>
        /// Takes alpha and beta in radians and stores them as degree strings through alpha * (180 /
        /// PI). For example, PI / 4 becomes 45 before ANGLEFORMAT is applied. The lengths a to d
        /// are formatted with LENGHTFORMAT. No e is taken, so E stays null. The si argument becomes
        /// SideType, which changes the layout only for types "2" and "-2".
        /// </summary>
        public TopEnd(string type, double alpha, double beta, double a, double b, double c, double d, string si)
        {
            this.Type = type;
            this.Alpha = string.Format(BomTimberDrawing.ANGLEFORMAT, alpha * (180 / Math.PI));
            this.Beta = string.Format(BomTimberDrawing.ANGLEFORMAT, beta * (180 / Math.PI));
            this.A = string.Format(BomTimberDrawing.LENGHTFORMAT, a);
            this.B = string.Format(BomTimberDrawing.LENGHTFORMAT, b);
            this.C = string.Format(BomTimberDrawing.LENGHTFORMAT, c);
            this.D = string.Format(BomTimberDrawing.LENGHTFORMAT, d);
            this.SideType = si;

        }

        /// <summary>
        /// Both dispatchers compare this layout key by exact string match. Layouts exist for "2",
        /// "-2", "3", "4", "-4", "5", "-5", "6", "-6", "7", "8", "-8", "9" and "-9". Any other
        /// value, null included, draws nothing.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Holds the angle label text in degrees. Only types 3 and 7 draw Beta. Every other layout
        /// except 5 and -5 draws Alpha alone.
        /// </summary>
        public string Alpha { get; set; }
        public string Beta { get; set; }
        /// <summary>
        /// Holds the length label text. Which of these a layout prints, and where, depends on Type.
        /// Only types 8 and -8 draw E, and only types 3, 6, -6, 8 and -8 draw D.
        /// </summary>
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string E { get; set; }
        /// <summary>
        /// This secondary key is read only when Type is "2" or "-2". The values "2" and "-2" select
        /// the alternative layouts. Any other value, null included, selects the plain one.
        /// </summary>
        public string SideType { get; set; }

        /// <summary>
        /// Draws the left-hand labels for the current Type onto img by forwarding to exactly one
        /// private layout. The negative types place roughly the same labels mirrored top to bottom
        /// around y 50. For example, type 2 puts A at y 25 and Alpha at y 55, while type -2 puts A
        /// at y 75 and Alpha at y 45. img is neither cleared nor saved and restored, so the labels
        /// go over whatever is already drawn and use img's current units and transform.
        /// </summary>
        public void InsertTextLeft(Graphics img)
        {
            switch (this.Type)
            {
                case "2":
                    // For type 2, SideType "2" and "-2" lead to methods that draw at identical
                    // coordinates. Compared with the plain layout, both move Alpha from x 55 to x
                    // 75 and leave A where it is.
                    if (SideType == "2")
                        InsertTextLeft22(img);
                    else if (SideType == "-2")
                    {
                        InsertTextLeft2_2(img);
                    }
                    else
                    {
                        InsertTextLeft2(img);
                    }
                    break;
                case "-2":
                    // For type -2 the same rule holds one row up: both SideType variants draw
                    // Alpha at x 75, y 45 instead of x 55.
                    if (SideType == "2")
                        InsertTextLeft_22(img);
                    else if (SideType == "-2")
                        InsertTextLeft_2_2(img);
                    else
                        InsertTextLeft_2(img);
                    break;
                case "3":
                    InsertTextLeft3(img);
                    break;
                case "4":
                    InsertTextLeft4(img);
                    break;
                case "-4":
                    InsertTextLeft_4(img);
                    break;
                case "5":
                    InsertTextLeft5(img);
                    break;
                case "-5":
                    InsertTextLeft_5(img);
                    break;
                case "6":
                    InsertTextLeft6(img);
                    break;
                case "-6":
                    InsertTextLeft_6(img);
                    break;
                case "7":
                    InsertTextLeft7(img);
                    break;
                case "8":
                    InsertTextLeft8(img);
                    break;
                case "-8":
                    InsertTextLeft_8(img);
                    break;
                case "9":
                    InsertTextLeft9(img);
                    break;
                case "-9":
                    InsertTextLeft_9(img);
                    break;
                // Unmatched types draw nothing and raise no error. This includes "-3" and "-7",
                // because types 3 and 7 have no negative layout.
                default: break;

            }


        }

        /// <summary>
        /// Works as the right-hand counterpart of InsertTextLeft, with the same branching. Each
        /// right layout mostly mirrors its left layout horizontally: type 9's B moves from x 1 to x
        /// 372, for example. The two methods are independent, so drawing labels on both sides needs
        /// both calls.
        /// </summary>
        public void InsertTextRight(Graphics img)
        {
            switch (this.Type)
            {
                case "2":
                    // For type 2 the SideType variants pull Alpha left from x 320 to x 310. A
                    // stays at x 350, y 25 in all three cases.
                    if (SideType == "2")
                        InsertTextRight22(img);
                    else if (SideType == "-2")
                    {
                        InsertTextRight2_2(img);
                    }
                    else
                    {
                        InsertTextRight2(img);
                    }
                    break;
                case "-2":
                    // For type -2 the variants likewise move Alpha from x 320 to x 310 at y 45,
                    // and A stays at x 350, y 75.
                    if (SideType == "2")
                        InsertTextRight_22(img);
                    else if (SideType == "-2")
                        InsertTextRight_2_2(img);
                    else
                        InsertTextRight_2(img);
                    break;
                case "3":
                    InsertTextRight3(img);
                    break;
                case "4":
                    InsertTextRight4(img);
                    break;
                case "-4":
                    InsertTextRight_4(img);
                    break;
                case "5":
                    InsertTextRight5(img);
                    break;
                case "-5":
                    InsertTextRight_5(img);
                    break;
                case "6":
                    InsertTextRight6(img);
                    break;
                case "-6":
                    InsertTextRight_6(img);
                    break;
                case "7":
                    InsertTextRight7(img);
                    break;
                case "8":
                    InsertTextRight8(img);
                    break;
                case "-8":
                    InsertTextRight_8(img);
                    break;
                case "9":
                    InsertTextRight9(img);
                    break;
                case "-9":
                    InsertTextRight_9(img);
                    break;
                default: break;

            }

        }


        #region TopEnd dimensioning
        /// <summary>
        /// Each layout method draws every label with DrawString at a fixed point, in the shared
        /// small font and in black. The point is the top-left of the text, so the string runs
        /// rightwards from it and is not wrapped. Plain type 2 shows Alpha at (55, 55) and A at
        /// (35, 25).
        /// </summary>
        private void InsertTextLeft2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 55, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 25, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Uses the same coordinates as InsertTextLeft2_2. Only Alpha differs from the plain
        /// layout: it moves to x 75.
        /// </summary>
        private void InsertTextLeft22(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 25, StringFormat.GenericDefault);
        }
        private void InsertTextLeft2_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 25, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Mirrors InsertTextLeft2 about y 50: Alpha goes from y 55 to y 45, and A goes from y 25
        /// to y 75.
        /// </summary>
        private void InsertTextLeft_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 55, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 75, StringFormat.GenericDefault);
        }
        private void InsertTextLeft_22(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 75, StringFormat.GenericDefault);
        }
        private void InsertTextLeft_2_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 75, StringFormat.GenericDefault);
        }


        /// <summary>
        /// Type -9 puts A above at y 25 and C below at y 70, with B at the far left at y 60. Type 9
        /// swaps A and C and raises B to y 38.
        /// </summary>
        private void InsertTextLeft_9(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 43, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 32, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 5, 60, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 32, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Type 9 prints C on top at (30, 20), B at the left edge, and A at the bottom. Alpha sits
        /// lower, at y 55 instead of y 43.
        /// </summary>
        private void InsertTextLeft9(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 55, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 20, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 38, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 32, 70, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Type -8 lists the lengths from E down to A: E at y 20, then D, C and B stacked at x 1,
        /// then A at y 75. InsertTextLeft8 uses the reverse order. An object built with the numeric
        /// constructor has a null E here.
        /// </summary>
        private void InsertTextLeft_8(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 55, StringFormat.GenericDefault);
            img.DrawString(E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 20, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 33, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 46, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 65, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 25, 75, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Type 8 puts A on top and E at the bottom, and stacks B, C and D at x 1 at y 33, 48 and
        /// 65. Alpha sits at y 45, against y 55 for type -8.
        /// </summary>
        private void InsertTextLeft8(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 20, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 33, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 48, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 65, StringFormat.GenericDefault);
            img.DrawString(E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 75, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Types 5 and -5 print no angle, only C and A. Type -5 draws C at y 75 and A at y 60,
        /// while type 5 draws them at y 25 and y 40.
        /// </summary>
        private void InsertTextLeft_5(Graphics img)
        {
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 75, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 5, 60, StringFormat.GenericDefault);
        }
        private void InsertTextLeft5(Graphics img)
        {
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 35, 25, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 5, 40, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Type 7 has no mirrored variant. It prints both angles at x 70, with Alpha above Beta (y
        /// 42 and y 55), which is the reverse of type 3's order.
        /// </summary>
        private void InsertTextLeft7(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 42, StringFormat.GenericDefault);
            img.DrawString(Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 20, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 1, 48, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 20, 70, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Type -6 puts C on top and D at the bottom, and InsertTextLeft6 swaps them. In both
        /// layouts Alpha sits further right than in most others, at x 80.
        /// </summary>
        private void InsertTextLeft_6(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 80, 44, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 45, 15, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 15, 58, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 31, 75, StringFormat.GenericDefault);
        }

        private void InsertTextLeft6(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 80, 55, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 31, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 15, 42, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 40, 80, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Types 4 and -4 print Alpha, B and A. Type -4 keeps A at (10, 60) with B below it at y
        /// 75. Type 4 lifts them to y 35 and y 25 and moves Alpha up to y 42.
        /// </summary>
        private void InsertTextLeft_4(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 75, 55, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 75, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 60, StringFormat.GenericDefault);
        }
        private void InsertTextLeft4(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 80, 42, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 25, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 35, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Type 3 prints every angle and length except E. Both angles sit at x 70, D and C sit
        /// above and below at x 30, and B and A are stacked on the left at x 10.
        /// </summary>
        private void InsertTextLeft3(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 56, StringFormat.GenericDefault);
            img.DrawString(Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 70, 42, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 35, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 10, 60, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 30, 75, StringFormat.GenericDefault);
        }
        /// <summary>
        /// The right-hand type 2 layout draws Alpha at x 320 and A at x 350, against x 55 and x 35
        /// on the left, with the same y values.
        /// </summary>
        private void InsertTextRight2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 320, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 25, StringFormat.GenericDefault);
        }

        private void InsertTextRight22(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 25, StringFormat.GenericDefault);
        }
        private void InsertTextRight2_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 25, StringFormat.GenericDefault);
        }
        /// <summary>
        /// Mirrors InsertTextRight2 about y 50: Alpha goes to y 45 and A goes to y 75.
        /// </summary>
        private void InsertTextRight_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 320, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
        }
        private void InsertTextRight_22(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
        }
        private void InsertTextRight_2_2(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 310, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Here Alpha is at x 290, but type 9 draws it at x 280. The two right-hand type 9 layouts
        /// therefore differ horizontally as well as vertically.
        /// </summary>
        private void InsertTextRight_9(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 290, 43, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 60, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 70, StringFormat.GenericDefault);

        }
        private void InsertTextRight9(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 55, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 20, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 38, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// E sits at x 330 here, while type 8 puts the top label at x 345. D, C and B share x 372,
        /// just as they share x 1 on the left.
        /// </summary>
        private void InsertTextRight_8(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 290, 55, StringFormat.GenericDefault);
            img.DrawString(E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 330, 20, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 33, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 46, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 65, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 75, StringFormat.GenericDefault);
        }
        private void InsertTextRight8(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 290, 45, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 20, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 33, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 48, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 372, 65, StringFormat.GenericDefault);
            img.DrawString(E, BomFonts.Instance.Small, new SolidBrush(Color.Black), 345, 75, StringFormat.GenericDefault);
        }

        /// <summary>
        /// B sits at x 370 and A and C sit at x 360, so the right-hand type 7 labels are not
        /// aligned in one column.
        /// </summary>
        private void InsertTextRight7(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 42, StringFormat.GenericDefault);
            img.DrawString(Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 280, 55, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 360, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 48, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 360, 70, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Type -6 draws C on top at (340, 25) and D at the bottom at (348, 75). Alpha is at y 42
        /// here and y 57 for type 6.
        /// </summary>
        private void InsertTextRight_6(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 42, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 58, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 348, 75, StringFormat.GenericDefault);
        }

        private void InsertTextRight6(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 57, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 348, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 42, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 340, 75, StringFormat.GenericDefault);
        }
        /// <summary>
        /// A is at x 370 and C is at x 350. For type 5, C moves up to y 20, not the y 25 used on
        /// the left.
        /// </summary>
        private void InsertTextRight_5(Graphics img)
        {
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 60, StringFormat.GenericDefault);
        }
        private void InsertTextRight5(Graphics img)
        {
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 20, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 370, 40, StringFormat.GenericDefault);
        }
        /// <summary>
        /// A sits at x 375, the furthest right of any label in this file, and B sits below it at x
        /// 350.
        /// </summary>
        private void InsertTextRight_4(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 56, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 375, 60, StringFormat.GenericDefault);
        }
        private void InsertTextRight4(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 42, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 25, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 375, 35, StringFormat.GenericDefault);
        }
        /// <summary>
        /// This layout has the same label set as left type 3. Both angles are at x 300, D and C are
        /// at x 350, and B and A are stacked at x 375.
        /// </summary>
        private void InsertTextRight3(Graphics img)
        {
            img.DrawString(Alpha, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 56, StringFormat.GenericDefault);
            img.DrawString(Beta, BomFonts.Instance.Small, new SolidBrush(Color.Black), 300, 42, StringFormat.GenericDefault);
            img.DrawString(D, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 25, StringFormat.GenericDefault);
            img.DrawString(B, BomFonts.Instance.Small, new SolidBrush(Color.Black), 375, 35, StringFormat.GenericDefault);
            img.DrawString(A, BomFonts.Instance.Small, new SolidBrush(Color.Black), 375, 60, StringFormat.GenericDefault);
            img.DrawString(C, BomFonts.Instance.Small, new SolidBrush(Color.Black), 350, 75, StringFormat.GenericDefault);
        }
        #endregion

    }
}
