/*
 * DvProperty is a named, typed parameter whose starting value is read by name from a configuration
 * dictionary, and DvPropertyCondition ties one property to another. Each assignment to Value runs
 * all of the property's conditions. A condition whose comparison holds assigns its value to the
 * other property, whose own setter then runs its conditions and raises ValueSet, so one change can
 * cascade through several properties. Conditions refer to other properties, so LoadConditions
 * builds them only after the whole DvPropertiesList exists, not in the constructor.
 */
using System;
using System.Collections.Generic;
using FENDATIX.Wood.Global;
using System.Xml;

namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public class DvProperty
    {
        public DvPropertyType Type { get; set; }
        /// <summary>
        /// Conditions run before ValueSet is raised, so handlers already see any values the
        /// conditions changed downstream.
        /// </summary>
        public object Value { 
            get { 
                return _value; 
            } 
            set {
                _value = value;
                if (Conditions != null)
                {
                    foreach (DvPropertyCondition Condition in Conditions)
                    {
                        Condition.MakeCondition();
                    }
                }

                if (ValueSet != null)
                {
                    ValueSet(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Formats numbers with no decimals. A float 12.6 gives "13", and a string "12.6" is parsed
        /// as a float and also gives "13". A string that does not parse gives an empty string, and
        /// other values, such as ints, use ToString.
        /// </summary>
        public String GetValueInString()
        {
            string result = String.Empty;
            if (Value is float)
            {
                result = ((float)Value).ToString("0");
            }
            else if (Value is string)
            {
                float value = 0;
                if (Single.TryParse((string)Value, out value))
                {
                    result = value.ToString("0");
                }
            }
            else
            {
                result = Value.ToString();
            }

            return result;
        }
        public String Name { get; set; }
        public int EdithWith { get; set; }
        public string Format { get; set; }
        
        public event EventHandler ValueSet;
        
        /// <summary>
        /// Returns a copy, so changing the array does not change the stored conditions.
        /// </summary>
        public DvPropertyCondition[] Conditions
        {
            get { return conditions.ToArray(); }
        }

        public Boolean Angular { get; set; }

        protected XmlElement xmldata;
        protected DvPropertiesList otherParameters;

        private object _value;
        private List<DvPropertyCondition> conditions;

        public DvProperty(XmlElement xml, DvPropertiesList props, Dictionary<String, String> cfg)
        {
            // Created before LoadData because setting Value there reads Conditions; the list is
            // still empty at that point, so no condition runs.
            conditions = new List<DvPropertyCondition>();
            xmldata = xml;
            otherParameters = props;
            LoadData(xml,cfg);
        }

        /// <summary>
        /// Replaces any earlier list with one condition per "condition" element under "conditions";
        /// without that element the list stays as it was.
        /// </summary>
        public void LoadConditions()
        {
            if (xmldata["conditions"] != null)
            {
                conditions = new List<DvPropertyCondition>();
                foreach (XmlElement element in xmldata["conditions"].GetElementsByTagName("condition"))
                {
                    DvPropertyCondition cond = new DvPropertyCondition(this, element, otherParameters);
                    conditions.Add(cond);
                }
            }
        }

        /// <summary>
        /// Angular is true only for the exact text "true", and Format takes the "value" attribute
        /// or an empty string. The type attribute decides both Type and how the config entry is
        /// read. A missing entry or bad text gives 0, 0F or "" through the catch blocks, and any
        /// other type leaves Type at its default and Value unset.
        /// </summary>
        public void LoadData(XmlElement xml, Dictionary<string, string> cfg)
        {
            Angular = (xml.Attributes["angular"] != null) ? ((xml.Attributes["angular"].Value == "true") ? true : false) : false;
            Format = (xml.Attributes["value"] != null) ? xml.Attributes["value"].Value : "";

            Name = xml.Attributes["name"].Value;
            switch (xml.Attributes["type"].Value)
            {
                case "int":
                    Type = DvPropertyType.INTEGER;
                    try { Value = int.Parse(cfg[Name]); }
                    catch { Value = 0; }
                    break;
                case "real":
                    Type = DvPropertyType.REAL;
                    try {
                        float value = 0;
                        // The conditional has type float, so a failed parse stores 0 as a boxed
                        // float; the (float) unboxing in MakeCondition relies on REAL values being
                        // floats.
                        Value = (Globals.TryParseFloat(cfg[Name], out value) ? value : 0);
                    }
                    catch { Value = 0.0F; }
                    break;
                case "str":
                    Type = DvPropertyType.STRING;
                    try { Value = cfg[Name]; }
                    catch { Value = ""; }
                    break;
            }
        }
    }

    /// <summary>
    /// When the owning property's value compares true against ConditionValue, sets Param to
    /// ParamValue.
    /// </summary>
    public class DvPropertyCondition
    {
        public DvProperty ParentProperty { get; set; }
        public object ConditionValue { get; set; }
        public DvProperty Param { get; set; }
        private List<object> paramoks = new List<object>();
        public object[] ParamOkValues
        {
            get
            {
                return paramoks.ToArray();
            }
        }

        public object ParamValue { get; set; }
        public DvOperator Operator { get; set; }

        /// <summary>
        /// The parent must be set before LoadData, because ConditionValue is parsed with the
        /// parent's type.
        /// </summary>
        public DvPropertyCondition(DvProperty prop, XmlElement xml, DvPropertiesList props)
        {
            ParentProperty = prop;
            LoadData(xml, props);
        }

        public void LoadData(XmlElement xml, DvPropertiesList props)
        {
            // An unlisted operator text leaves Operator at its default.
            switch (xml.Attributes["condition-operator"].Value)
            {
                case "=": Operator = DvOperator.Equal; break;
                case ">": Operator = DvOperator.Greather; break;
                case "<": Operator = DvOperator.Less; break;
                case ">=": Operator = DvOperator.GreatherEqual; break;
                case "<=": Operator = DvOperator.LessEqual; break;
                case "!=": Operator = DvOperator.NoEqual; break;
            }

            // ConditionValue is compared with the parent property, so it uses the parent's type;
            // ParamValue is assigned to Param, so it uses Param's type.
            ConditionValue = ParseValue(xml.Attributes["condition-value"].Value, ParentProperty.Type);
            
            // An unknown param-name leaves Param null and ParamValue unset.
            if (props.ContainsKey(xml.Attributes["param-name"].Value))
            {
                Param = props[xml.Attributes["param-name"].Value];
            }

            if (Param != null)
            {
                ParamValue = ParseValue(xml.Attributes["param-value"].Value, Param.Type);
            }

            // Pipe-separated values are parsed with Param's type, so this needs a known
            // param-name; for example, "1|2|3" for an INTEGER Param gives three boxed ints.
            if (xml.Attributes["param-ok-values"] != null)
            {
                paramoks.Clear();
                string[] values = xml.Attributes["param-ok-values"].Value.Split('|');
                foreach (string value in values) {
                    paramoks.Add(ParseValue(value, Param.Type));
                }
            }
        }

        /// <summary>
        /// Returns a boxed int for INTEGER, a boxed float for REAL, and the text otherwise.
        /// Int32.Parse throws on bad text, while the REAL branch ignores the parse result and
        /// returns whatever TryParseFloat left in value.
        /// </summary>
        public static object ParseValue(string s, DvPropertyType type) {
            switch (type)
            {
                case DvPropertyType.INTEGER: return Int32.Parse(s);
                case DvPropertyType.REAL: 
                {
                    float value = 0;
                    Globals.TryParseFloat(s, out value);
                    return value;
                }
                case DvPropertyType.STRING: return s;
                default: return s;
            }
        }

        /// <summary>
        /// The casts unbox, so the parent's Value must hold exactly an int for INTEGER or a float
        /// for REAL. Each match assigns Param.Value, which in turn runs Param's own conditions; a
        /// false comparison changes nothing.
        /// </summary>
        public void MakeCondition()
        {
            switch (ParentProperty.Type)
            {
                case DvPropertyType.INTEGER:
                    {
                        switch (Operator)
                        {
                            case DvOperator.Equal:
                                if ((int)ParentProperty.Value == (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.Greather:
                                if ((int)ParentProperty.Value > (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.Less:
                                if ((int)ParentProperty.Value < (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.GreatherEqual:
                                if ((int)ParentProperty.Value >= (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.LessEqual:
                                if ((int)ParentProperty.Value <= (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.NoEqual:
                                if ((int)ParentProperty.Value != (int)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                        }
                    }
                    break;
                case DvPropertyType.REAL:
                    {
                        switch (Operator)
                        {
                            case DvOperator.Equal:
                                // REAL equality and the strict comparisons allow 0.0001 of slack:
                                // 2.00005 counts as equal to 2, and a value counts as greater than
                                // 2 only above 2.0001.
                                if (Math.Abs((float)ParentProperty.Value - (float)ConditionValue) < 0.0001)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.Greather:
                                if ((float)ParentProperty.Value - (float)ConditionValue > 0.0001)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.Less:
                                if ((float)ParentProperty.Value - (float)ConditionValue < -0.0001)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            // These three compare exactly, with no tolerance.
                            case DvOperator.GreatherEqual:
                                if ((float)ParentProperty.Value >= (float)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.LessEqual:
                                if ((float)ParentProperty.Value <= (float)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.NoEqual:
                                if ((float)ParentProperty.Value != (float)ConditionValue)
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                        }
                    }
                    break;
                case DvPropertyType.STRING:
                    {
                        // Strings support only equality and inequality, by exact ordinal match;
                        // any other operator does nothing.
                        switch (Operator)
                        {
                            case DvOperator.Equal:
                                if (((string)ParentProperty.Value).Equals((string)ConditionValue))
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                            case DvOperator.NoEqual:
                                if (!((string)ParentProperty.Value).Equals((string)ConditionValue))
                                {
                                    Param.Value = ParamValue;
                                }
                                break;
                        }
                    }
                    break;
            }
        }
    }
}
