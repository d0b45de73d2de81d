/*
 * Converts a ResultBuffer into a tree of nested ArrayLists, using a stack whose top is the list
 * currently being filled. ListBegin creates a child list inside the current one and makes it
 * current, and ListEnd returns to the parent. Atomic values are added to whichever list is
 * current. For example, ListBegin, Text "a", Int16 1, ListEnd, Double 2.0 gives an outer list
 * holding ["a", 1] and 2.0.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;

    using System.Collections;
    using System.Collections.Generic;

    public class ResultBufferParser
    {
        public static ArrayList ParseBuffer(ResultBuffer buffer)
        {
            // The root list stays at the bottom of the stack for the whole parse, so top-level
            // values always have a list to go into.
            Stack<ArrayList> stack = new Stack<ArrayList>();
            ArrayList ret = new ArrayList();
            stack.Push(ret);

            ResultBufferEnumerator iter = buffer.GetEnumerator();
            while (iter.MoveNext())
            {
                TypedValue current = iter.Current;
                switch (current.TypeCode)
                {
                    // Nil maps to null and T_atom to boxed true, so a LISP nil inside a list shows
                    // up as a null element.
                    case (int)LispDataType.Nil:
                        {
                            stack.Peek().Add(null);
                            break;
                        }
                    case (int)LispDataType.T_atom:
                        {
                            stack.Peek().Add(true);
                            break;
                        }
                    // Numbers, text and points are stored as TypedValue.Value as they come, with
                    // no conversion.
                    case (int)LispDataType.Double:
                    case (int)LispDataType.Point2d:
                    case (int)LispDataType.Int16:
                    case (int)LispDataType.Int32:
                    case (int)LispDataType.Text:
                    case (int)LispDataType.Point3d:
                        {
                            stack.Peek().Add(current.Value);
                            break;
                        }
                    case (int)LispDataType.ListBegin:
                        {
                            ArrayList val = new ArrayList();
                            stack.Peek().Add(val);
                            stack.Push(val);
                            break;
                        }
                    // A ListEnd with no open list pops the root, after which the next Peek or the
                    // final Pop throws InvalidOperationException.
                    case (int)LispDataType.ListEnd:
                        {
                            stack.Pop();
                            break;
                        }

                    // These codes, and any code the switch does not name, are read and dropped. A
                    // DottedPair marker does not pop, so the list opened before it stays current
                    // for the values that follow.
                    case (int)LispDataType.Angle:
                        break;
                    case (int)LispDataType.SelectionSet:
                        break;
                    case (int)LispDataType.ObjectId:
                        break;
                    case (int)LispDataType.Orientation:
                        break;
                    case (int)LispDataType.DottedPair:
                        break;
                }
            }

            // With balanced markers this pops the root list; if a ListBegin was left open, the
            // innermost unclosed list is returned instead.
            return stack.Pop();
        }
    }
}
