/*
 * Gives access to the working database and to the active document's editor and lock, parses
 * numbers typed with a dot or a comma, completes combo box text, and processes LISP-style
 * TypedValue sequences. In those sequences a list runs from ListBegin to ListEnd. A named pair is
 * ListBegin, name, value, DottedPair, and the DottedPair closes it in place of a ListEnd.
 * UpdateValuesByData rewrites the values that follow matching names,
 * CompareResultBufferWithStructure checks a buffer's top-level items against a template, and
 * GenerateResult wraps the first item with a command name.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.Wood.Global
{
  public static class Globals
  {
    /// <summary>
    /// A pale red, built on each read.
    /// </summary>
    public static Color WrongBGColor
    {
      get { return Color.FromArgb(255, 191, 191); }
    }

    /// <summary>
    /// Read anew on each access, and taken from the host rather than from the active document that
    /// Ed and Lock use.
    /// </summary>
    public static Database Db
    {
      get { return HostApplicationServices.WorkingDatabase; }
    }

    /// <summary>
    /// Needs an open document; with none, MdiActiveDocument is null and this throws.
    /// </summary>
    public static Editor Ed
    {
      get
      {
        DocumentCollection documentManager = AcAp.DocumentManager;
        Document mdiActiveDocument = documentManager.MdiActiveDocument;
        return mdiActiveDocument.Editor;
      }
    }

    /// <summary>
    /// The returned lock holds until it is disposed.
    /// </summary>
    public static DocumentLock Lock()
    {
      return AcAp.DocumentManager.MdiActiveDocument.LockDocument();
    }

    /// <summary>
    /// The caller must commit and dispose it; disposing without a commit aborts its changes.
    /// </summary>
    public static Transaction NewTrans()
    {
      return Db.TransactionManager.StartTransaction();
    }

    /// <summary>
    /// Formatting 1.1 yields the culture's decimal separator as its second character, and every dot
    /// and comma becomes that separator. Under a comma culture "2.5" parses as 2.5, but "1,234.5"
    /// gets two separators and fails with number 0.
    /// </summary>
    public static bool TryParseDouble(string numString, out double number)
    {
      double d = 1.1;
      char charSeperator = d.ToString().Substring(1, 1)[0];
      numString = numString.Replace('.', charSeperator);
      numString = numString.Replace(',', charSeperator);
      return double.TryParse(numString, out number);
    }

    /// <summary>
    /// Same separator handling as TryParseDouble, but parsed as a float.
    /// </summary>
    public static bool TryParseFloat(string numString, out float number)
    {
      double d = 1.1;
      char charSeperator = d.ToString().Substring(1, 1)[0];
      numString = numString.Replace('.', charSeperator);
      numString = numString.Replace(',', charSeperator);
      return float.TryParse(numString, out number);
    }

    /// <summary>
    /// Any parse failure, an empty string included, yields 0; a null string throws before the try.
    /// </summary>
    public static float ParseFloat(string numString)
    {
      double d = 1.1;
      char charSeperator = d.ToString().Substring(1, 1)[0];
      numString = numString.Replace('.', charSeperator);
      numString = numString.Replace(',', charSeperator);
      try
      {
        return float.Parse(numString);
      }
      catch
      {
        return 0.0f;
      }
    }

    /// <summary>
    /// For letters, numeric-pad digits and codes from Keys.D1 to 59, fills in the first item that
    /// starts with the typed text, case-sensitively. It then selects the added tail so the next key
    /// replaces it: "Be" with items "Beam" and "Bench" shows "Beam" with "am" selected. Items are
    /// cast to string.
    /// </summary>
    public static void DoplnText(ComboBox ctrl, int keyCode)
    {
      if ((keyCode >= (int)Keys.A && keyCode <= (int)Keys.Z) ||
          (keyCode >= (int)Keys.NumPad0 && keyCode <= (int)Keys.NumPad9) ||
          (keyCode >= (int)Keys.D1 && keyCode <= 59)) // Přidáno doplňování textu pro ComboBox položky zadávané z klávesnice.
      {
        string text = ctrl.Text;
        int startpos = ctrl.Text.Length;
        for (int i = 0; i < ctrl.Items.Count; i++)
        {
          if (((string)ctrl.Items[i]).Length >= startpos && text == ((string)ctrl.Items[i]).Substring(0, startpos))
          {
            ctrl.Text = (string)ctrl.Items[i];
            ctrl.Select(startpos, ctrl.Text.Length - startpos);
            return;
          }
        }
      }
    }

    /// <summary>
    /// Where an element's value is a listed name, the next element gets Data's entry for it, keeps
    /// its type code and is skipped as a name. For example, (Text "WIDTH", Double 10) with WIDTH =
    /// 20.0 becomes (Text "WIDTH", Double 20). A listed name that is absent from Data, or that sits
    /// in the last slot, throws.
    /// </summary>
    public static TypedValue[] UpdateValuesByData(TypedValue[] InputTypedValues, Dictionary<string, object> Data)
    {
      TypedValue[] RetTypedValue = new TypedValue[InputTypedValues.Length];
      for (int i = 0; i < InputTypedValues.Length; i++)
      {
        switch (InputTypedValues[i].Value.ToString())
        {
          case "WIDTH":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["WIDTH"]);
            break;
          case "DIM_MODE":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DIM_MODE"]);
            break;
          case "DESCRIPTION.SHOW":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.SHOW"]);
            break;
          case "DESCRIPTION.VALUE":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.VALUE"]);
            break;
          case "DESCRIPTION.SIDE":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.SIDE"]);
            break;
          case "DESCRIPTION.TEXT_ALIGN":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.TEXT_ALIGN"]);
            break;
          case "DESCRIPTION.X":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.X"]);
            break;
          case "DESCRIPTION.Y":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["DESCRIPTION.Y"]);
            break;
          case "IS_GROUP":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["IS_GROUP"]);
            break;
          case "BLOCK_NAME":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["BLOCK_NAME"]);
            break;
          case "CATEGORY":
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data["CATEGORY"]);
            break;
          default:
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            break;
        }
      }
      return RetTypedValue;
    }

    /// <summary>
    /// Same rewrite, but any key of Data counts as a name. Elements with a null value are skipped,
    /// leaving a default TypedValue in their slot.
    /// </summary>
    public static TypedValue[] UpdateValuesByDataV2(TypedValue[] InputTypedValues, Dictionary<string, object> Data)
    {
      TypedValue[] RetTypedValue = new TypedValue[InputTypedValues.Length];
      for (int i = 0; i < InputTypedValues.Length; i++)
      {
        if (InputTypedValues[i].Value != null)
        {
          string key = InputTypedValues[i].Value.ToString();
          if (Data.ContainsKey(key))
          {
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
            i++;
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, Data[key]);
          }
          else
          {
            RetTypedValue[i] = new TypedValue((int)InputTypedValues[i].TypeCode, InputTypedValues[i].Value);
          }
        }
      }
      return RetTypedValue;
    }

    /// <summary>
    /// Splits the buffer into top-level items, collects values for some of them and checks the item
    /// kinds against the template. Any error is reported on the command line, and the values
    /// gathered so far are returned.
    /// </summary>
    public static List<object> CompareResultBufferWithStructure(ResultBuffer rb, ElementType[] template)
    {
      List<object> result = new List<object>();
      try
      {
        List<TypedValue> values = new List<TypedValue>(rb.AsArray());
        // Type codes missing from this table are recorded as Unknown.
        Dictionary<short, EElementType> keyElement = new Dictionary<short, EElementType>
        {
          { (short)LispDataType.None, EElementType.NoResult },
          { (short)LispDataType.Double, EElementType.Real },
          { (short)LispDataType.Point2d, EElementType.Point2D },
          { (short)LispDataType.Int16, EElementType.Short },
          { (short)LispDataType.Angle, EElementType.Angle },
          { (short)LispDataType.Text, EElementType.String },
          { (short)LispDataType.ObjectId, EElementType.EntityName },
          { (short)LispDataType.Orientation, EElementType.Orientation },
          { (short)LispDataType.Point3d, EElementType.Point3D },
          { (short)LispDataType.Int32, EElementType.Long },
          { (short)LispDataType.Void, EElementType.BlankSymbol },
          { (short)LispDataType.Nil, EElementType.Nil },
          { (short)LispDataType.DxfCode, EElementType.DFXCode },
          { (short)LispDataType.T_atom, EElementType.TAtom }
        };
        List<EElementType> elements = new List<EElementType>();
        for (int i = 0; i < values.Count; i++)
        {
          if (values[i].TypeCode == (short)LispDataType.ListBegin)
          {
            // A ListBegin whose fourth element is a DottedPair starts a named pair; otherwise a
            // list is scanned to its matching end.
            if (i + 3 >= values.Count || values[i + 3].TypeCode != (short)LispDataType.DottedPair)
            {
              int index = i;
              // Depth rises on ListBegin and falls on ListEnd or on a nested pair's DottedPair.
              // For example, (LB, LB, "a", 1, DottedPair, LE) runs 1, 2, 1, 0 and becomes one List
              // item.
              int lb = 1;
              bool end = false;
              do
              {
                i++;
                if (values[i].TypeCode == (short)LispDataType.ListBegin) lb++;
                if (values[i].TypeCode == (short)LispDataType.ListEnd ||
                    values[i].TypeCode == (short)LispDataType.DottedPair) lb--;
                if (i < values.Count) end = (values[i].TypeCode == (short)LispDataType.ListEnd) && (lb == 0);
              } while (!end);
              elements.Add(EElementType.List);
              result.Add(values.GetRange(index, i - index + 1).ToArray());
            }
            else
            {
              elements.Add(EElementType.Pair);
              // Only the ListBegin and the name are kept for a pair; its value and DottedPair are
              // stepped over.
              result.Add(values.GetRange(i, 2).ToArray());
              // Lands on the DottedPair; the loop increment then passes it.
              i += 3;
            }
          }
          else
          {
            if (keyElement.ContainsKey(values[i].TypeCode))
            {
              EElementType type = keyElement[values[i].TypeCode];
              elements.Add(type);
              // Only strings, reals, shorts, 3D points and Nil (as null) add a value. So result
              // can be shorter than the kind list, and its indexes need not match the template's.
              switch (type)
              {
                case EElementType.Point2D:
                case EElementType.MaybeEndOfFile:
                  break;
                case EElementType.String:
                  result.Add(values[i].Value.ToString());
                  break;
                case EElementType.Real:
                  result.Add((double)values[i].Value);
                  break;
                case EElementType.Short:
                  result.Add((short)values[i].Value);
                  break;
                case EElementType.Point3D:
                  result.Add(values[i].Value);
                  break;
                case EElementType.Nil:
                  result.Add(null);
                  break;
              }
            }
            else elements.Add(EElementType.Unknown);
          }
        }
        EElementType[] types = elements.ToArray();
        bool isOK = true;
        // Only the first template.Length items are checked, and a mismatch passes only for a Nil
        // item against an optional entry.
        for (int i = 0; i < template.Length; i++)
        {
          if (types[i] != template[i].Type)
          {
            if (types[i] == EElementType.Nil)
            {
              if (!template[i].IsOptional) isOK = false;
            }
            else
            {
              isOK = false;
            }
          }
        }
        // Failure overwrites the first value with "invalid"; an empty result throws here and is
        // caught below.
        if (!isOK) result[0] = "invalid";
      }
      catch
      {
        Ed.WriteMessage("Error during XData parse !");
      }
      return result;
    }

    /// <summary>
    /// Drops one leading element that is not a ListBegin, copies until depth returns to zero, then
    /// appends the command and closes. For example, ("OLD", LB, "W", 5.0, DottedPair, ...) with
    /// "NEW" gives (LB, LB, "W", 5.0, DottedPair, "NEW", LE).
    /// </summary>
    public static ResultBuffer GenerateResult(TypedValue[] values, string command)
    {
      List<TypedValue> XdataList = new List<TypedValue>();
      XdataList.AddRange(values);
      if (XdataList[0].TypeCode != (short)LispDataType.ListBegin)
        XdataList.RemoveAt(0);
      ResultBuffer buff = new ResultBuffer();
      buff.Add(new TypedValue((int)LispDataType.ListBegin));
      int level = 0;
      foreach (TypedValue value in XdataList)
      {
        if (value.TypeCode == (short)LispDataType.ListBegin) level++;
        else if (value.TypeCode == (short)LispDataType.ListEnd ||
                 value.TypeCode == (short)LispDataType.DottedPair) level--;
        buff.Add(value);
        if (level == 0) break;
      }
      buff.Add(new TypedValue((int)LispDataType.Text, command));
      buff.Add(new TypedValue((int)LispDataType.ListEnd));
      return buff;
    }

    /// <summary>
    /// The aliases share values with the codes, so a switch cannot list an alias and its code as
    /// separate cases.
    /// </summary>
    public enum ExitCode
    {
      ECInProcessDialog = -1,
      ECCancelDialog = 0,
      ECOkDialog = 1,
      ECHideDialog = 2,
      ECEndAutomationRequest = 3,
      ECSkip = 4,
      ECDraw = 5,
      ECGenerate = 6,
      ECShape = 7,
      ECQGenerate = 8,
      ECQCopyFrom = 9,
      // The names the dialogs and the loops that reopen them use for the codes above.
      eOk = ECOkDialog,
      OK = ECOkDialog,
      eCancel = ECCancelDialog,
      Cancel = ECCancelDialog,
      // A dialog hides itself so that the host can measure, then it is shown again.
      eGoMeasure = ECHideDialog,
      Measure = ECHideDialog,
      PICKPOINT = ECHideDialog,
      ReReadScreen = ECHideDialog
    }
  }
}
