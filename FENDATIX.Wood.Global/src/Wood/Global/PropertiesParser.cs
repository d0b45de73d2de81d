/*
 * Walks a LISP-style TypedValue sequence of named values and copies them into an object's public
 * properties, found by reflection. When back is set, it instead writes the object's current
 * property values into the sequence in place. A named pair (ListBegin, name, value, DottedPair)
 * maps to one scalar property. A name followed by values of one type up to a ListEnd maps to a
 * list-valued property, and a ListBegin after a name descends into that property's object.
 * AddValue and GenerateResult build sequences in the same layout.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections;
using System.Reflection;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.Wood.Global
{
	public static class PropertiesParser
	{

		/// <summary>
		/// A leading Text element is taken as the command name and returned, and parsing starts
		/// after it.
		/// </summary>
		public static string Parse(object obj, TypedValue[] values, bool back)
		{
			string comm = "";
			int i = 0;
			if (values[0].TypeCode == (short)LispDataType.Text)
			{
				i++;
				comm = (string)values[0].Value;
			}

			Parse(obj, values, ref i, true, 0, false, false, back);

			return comm;
		}

		/// <summary>
		/// i is shared across recursion. Each call consumes up to the ListEnd or pair-closing
		/// DottedPair that ends its own list and returns there, so the caller resumes after it.
		/// With a null obj, names match no property and their values are only stepped over.
		/// </summary>
		public static void Parse(object obj, TypedValue[] values, ref int i, bool level0, int dotlevel, bool liststart, bool islist, bool back)
		{
			Type type = null;
			if (obj != null)
			{
				type = obj.GetType();
			}

			while (i < values.Length)
			{
				if (values[i].TypeCode == (short)LispDataType.ListEnd)
				{
					i++;
					return;
				}
				else if (values[i].TypeCode == (short)LispDataType.ListBegin)
				{
					i++;
					Parse(obj, values, ref i, false, ++dotlevel, !level0, liststart ? true : false, back);
				}
				else if (values[i].TypeCode == (short)LispDataType.Text)
				{
					try
					{
						string s = Convert.ToString(values[i].Value);
						PropertyInfo pi = null;
						if (type != null) pi = type.GetProperty(s);
						object o = null;
						if (pi != null) o = pi.GetValue(obj, null);
						i++;
						bool loop = true;
						// Runs at least once, and keeps going while the property's object is an
						// IStructureProperty or this level is a list, until a ListEnd.
						while ((o is IStructureProperty && (values[i].TypeCode != (short)LispDataType.ListEnd)) || loop || (islist && (values[i].TypeCode != (short)LispDataType.ListEnd)))
						{
							loop = false;
							TypedValue item = values[i];
							if (item.TypeCode == (short)LispDataType.ListEnd)
							{
								i++;
								dotlevel--;
								return;
							}
							else if (item.TypeCode == (short)LispDataType.ListBegin)
							{
								i++;
								Parse(o, values, ref i, false, ++dotlevel, true, liststart ? true : false, back);
							}
							else
							{
								i++;
								TypedValue val = values[i];
								// A DottedPair right after one value marks a named pair. The value
								// goes into the property, or with back the property goes into the
								// value slot, and the DottedPair ends this call.
								if (val.TypeCode == (short)LispDataType.DottedPair)
								{
									if (back)
									{
										SetValueToTyped(obj, pi, values, i, o);
									}
									else
									{
										SetValue(obj, pi, item, o);
									}

									i++;
									dotlevel--;
									return;
								}
								else if ((val.TypeCode == item.TypeCode) || (val.TypeCode == (short)LispDataType.ListEnd) ||
												(values[i - 2].Value.Equals("left_e") && (val.TypeCode == (short)LispDataType.Double)))
								{ // hack value ve spravnem poradi zpracovavani left_e :-)
									// A run of values is read as a list: i steps back so the first
									// value is read again. Each element up to the ListEnd is added
									// to the IList property or, with back, overwritten from it in
									// order, with Nil standing for (short)0. The ListEnd is left
									// for the outer loop.
									i = i - 1; i = i - 1;
									object element = values[++i].Value;
									int index = 0;
									while (values[i].TypeCode != (short)LispDataType.ListEnd)
									{
										if (values[i].TypeCode == (short)LispDataType.Nil)
										{
											if (o != null)
											{
												if (back)
												{
													values[i] = new TypedValue((int)values[i].TypeCode, (short)0);
													index++;
												}
												else
												{
													((IList)o).Add((short)0);
												}
											}
										}
										else
										{
											if (o != null)
											{
												if (back)
												{
													values[i] = new TypedValue((int)values[i].TypeCode, ((IList)o)[index++]);
												}
												else
												{
													((IList)o).Add(element);
												}
											}
										}
										element = values[++i].Value;
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						// A failure while handling a name skips one element, and parsing carries
						// on.
						i++;
					}
				}

				else
				{
					// Anything other than a name or a list boundary at this level stops parsing
					// with an exception.
					throw new Exception("FENDATIX (PropertieParser): Require param name at " + i);
				}
			}
		}

		/// <summary>
		/// Writes the property's current value into the slot before the DottedPair, with a type
		/// code chosen by its runtime type. A string goes in as Text, an int as Int16 (only over a
		/// short, int or double), and a double or float as Double. A null obj or value leaves the
		/// slot as it was.
		/// </summary>
		public static void SetValueToTyped(object obj, PropertyInfo pi, TypedValue[] values, int i, object val)
		{
			if (obj == null) return;
			if (val is string)
			{ // S
				values[i - 1] = new TypedValue((int)LispDataType.Text, pi.GetValue(obj, null));
			}
			else if (val is int)
			{
				// value nemusi byt implicitne int
				if (values[i - 1].Value is short)
				{ // Linf
					values[i - 1] = new TypedValue((int)LispDataType.Int16, pi.GetValue(obj, null));
				}
				else if (values[i - 1].Value is int)
				{ // L
					values[i - 1] = new TypedValue((int)LispDataType.Int16, pi.GetValue(obj, null));
				}
				else if (values[i - 1].Value is double)
				{ // Real
					values[i - 1] = new TypedValue((int)LispDataType.Int16, pi.GetValue(obj, null));
				}
			}
			else if (val is double)
			{
				// pokud je to movey bod nebo transformace, tak v value
				// muze byt vice ne jen typ ve strukture, ale i double
				try
				{
					values[i - 1] = new TypedValue((int)LispDataType.Double, pi.GetValue(obj, null));
				}
				catch
				{
					values[i - 1] = new TypedValue((int)LispDataType.Double, pi.GetValue(obj, null));
				}
			}
			else if (val is float)
			{
				values[i - 1] = new TypedValue((int)LispDataType.Double, pi.GetValue(obj, null));
			}
		}

		/// <summary>
		/// Sets the property from the element's type code. Text goes in as a string, and Int16 as
		/// an int taken from a boxed short, int or double. Double goes in as a double when the
		/// property currently holds one, otherwise truncated to int (2.9 becomes 2). Every failure
		/// is swallowed, leaving the property unchanged.
		/// </summary>
		public static void SetValue(object obj, PropertyInfo pi, TypedValue value, object val)
		{
			try
			{
				if (obj == null || pi == null) return;
				if (value.TypeCode == (short)LispDataType.Text)
				{ // S
					pi.SetValue(obj, value.Value.ToString(), null);
				}
				else if (value.TypeCode == (short)LispDataType.Int16)
				{ // L, Linf
					if (value.Value is short)
					{
						pi.SetValue(obj, (int)(short)value.Value, null);
					}
					else if (value.Value is int)
					{
						pi.SetValue(obj, (int)value.Value, null);
					}
					else if (value.Value is double)
					{
						pi.SetValue(obj, (int)(double)value.Value, null);
					}
				}
				else if (value.TypeCode == (short)LispDataType.Double)
				{  // Real
					if (val is double)
					{
						// value nemusi byt implicitne double
						try
						{
							pi.SetValue(obj, (double)value.Value, null);
						}
						catch
						{
							pi.SetValue(obj, (double)(short)value.Value, null);
						}
					}
					else
					{
						try
						{
							pi.SetValue(obj, (int)(double)value.Value, null);
						}
						catch
						{
							pi.SetValue(obj, (int)(double)(short)value.Value, null);
						}
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Appends (ListBegin, name, value, DottedPair) with no ListEnd, the pair layout that Parse
		/// and GenerateResult expect.
		/// </summary>
		public static void AddValue(ResultBuffer buff, string name, int code, object value)
		{
			buff.Add(new TypedValue((int)LispDataType.ListBegin));
			buff.Add(new TypedValue((int)LispDataType.Text, name));
			buff.Add(new TypedValue(code, value));
			buff.Add(new TypedValue((int)LispDataType.DottedPair));
		}

		/// <summary>
		/// Same steps as Globals.GenerateResult.
		/// </summary>
		public static ResultBuffer GenerateResult(TypedValue[] values, string command)
		{

			var valueslist = new System.Collections.Generic.List<TypedValue>();
			valueslist.AddRange(values);
			if (valueslist[0].TypeCode != (short)LispDataType.ListBegin) valueslist.RemoveAt(0);

			var buff = new ResultBuffer();
			buff.Add(new TypedValue((int)LispDataType.ListBegin));

			int level = 0;
			foreach (var value in valueslist)
			{
				if (value.TypeCode == (short)LispDataType.ListBegin)
					level++;
				else if ((value.TypeCode == (short)LispDataType.ListEnd) || (value.TypeCode == (short)LispDataType.DottedPair))
					level--;

				buff.Add(value);
				if (level == 0)
					break;
			}

			buff.Add(new TypedValue((int)LispDataType.Text, command));
			buff.Add(new TypedValue((int)LispDataType.ListEnd));

			return buff;
		}
	} // CLASS
} // NAMESPACE
