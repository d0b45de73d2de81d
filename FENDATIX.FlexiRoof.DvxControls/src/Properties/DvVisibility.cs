/*
 * DvVisibility decides whether something is drawn by combining visibility conditions, each of
 * which compares a property's current value with a fixed value. The result is worked out on every
 * read of Visible, so it follows later property changes without reloading. Conditions come from
 * the "condition" elements under the given element. A condition that throws while loading, or that
 * names an unknown property, is dropped.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public class DvVisibility
    {
        private Boolean visible = true;
        public Boolean Visible
        {
            get
            {
                // No conditions means visible, whichever operator was loaded, including when the
                // XML element was null.
                if (Conditions.Length == 0) return true;

                // AND starts from true and OR from false. For example, results false then true
                // give true under OR and false under AND. Any operator other than AND is treated
                // as OR.
                Boolean result = (Operator == DvLogicOperator.AND) ? true : false;
                switch (Operator)
                {
                    case DvLogicOperator.AND: 
                        foreach (DvVisibilityCondition condition in Conditions)
                        {
                            result = result && condition.MakeCondition();
                        }
                        break;
                    default:
                        foreach (DvVisibilityCondition condition in Conditions)
                        {
                            result = result || condition.MakeCondition();
                        }
                        break;
                }
                

                return result;
            }
        }

        /// <summary>
        /// A copy of the list, rebuilt on each read.
        /// </summary>
        public DvVisibilityCondition[] Conditions
        {
            get
            {
                return conds.ToArray();
            }
        }

        public DvLogicOperator Operator { get; set; }
        private List<DvVisibilityCondition> conds = new List<DvVisibilityCondition>();

        public DvVisibility(XmlElement xml,  DvPropertiesList props)
        {
            LoadData(xml, props);
        }

        public void LoadData(XmlElement xml, DvPropertiesList props)
        {
            if (xml != null)
            {
                // Operator names match case-insensitively through ToUpper. An unknown name or a
                // missing attribute throws out of the constructor, unlike a bad condition below.
                Operator = (DvLogicOperator)Enum.Parse(typeof(DvLogicOperator), xml.Attributes["operator"].Value.ToUpper());

                foreach (XmlElement item in xml.GetElementsByTagName("condition"))
                {
                    // Each condition has its own try, so a bad one is skipped and the rest still
                    // load.
                    try
                    {
                        DvVisibilityCondition viscond = new DvVisibilityCondition(item, props);
                        if (viscond.Param != null)
                            conds.Add(viscond);
                    }
                    catch { }
                }
            }
        }
    }

    public class DvVisibilityCondition
    {
        public DvOperator Operator { get; set; }
        public object ConditionValue { get; set; }
        public DvProperty Param { get; set; }
        public object ParamValue { get; set; }

        public DvVisibilityCondition(XmlElement xml, DvPropertiesList props)
        {
            Load(xml, props);
        }

        /// <summary>
        /// Unlike DvPropertyCondition, an unknown operator text falls back to Equal.
        /// </summary>
        public void Load(XmlElement xml, DvPropertiesList props)
        {
            if (xml != null)
            {
                switch (xml.Attributes["condition-operator"].Value)
                {
                    case "=": Operator = DvOperator.Equal; break;
                    case ">": Operator = DvOperator.Greather; break;
                    case "<": Operator = DvOperator.Less; break;
                    case ">=": Operator = DvOperator.GreatherEqual; break;
                    case "<=": Operator = DvOperator.LessEqual; break;
                    case "!=": Operator = DvOperator.NoEqual; break;
                    default: Operator = DvOperator.Equal; break;
                }
                // If param-name is unknown, Param stays null, and DvVisibility leaves the condition
                // out.
                if (props.ContainsKey(xml.Attributes["param-name"].Value))
                {
                    Param = props[xml.Attributes["param-name"].Value];
                    // Both values are parsed with the referenced property's type, so the
                    // comparisons in MakeCondition unbox to the matching type. An INTEGER parse
                    // failure throws, and DvVisibility then skips the whole condition.
                    ConditionValue = DvPropertyCondition.ParseValue(xml.Attributes["condition-value"].Value, Param.Type);
                    ParamValue = DvPropertyCondition.ParseValue(xml.Attributes["param-value"].Value, Param.Type);
                }
            }
        }

        /// <summary>
        /// Compares Param's current value against ConditionValue. For REAL, =, &lt; and &gt; use
        /// 0.0001 of tolerance, while &lt;=, &gt;= and != compare exactly; for example, Param 3
        /// with "&lt; 3.00005" is false, but with "&lt;= 3.00005" it is true.
        /// </summary>
        public Boolean MakeCondition()
        {
            switch (Param.Type)
            {
                case DvPropertyType.INTEGER:
                    switch (Operator)
                    {
                        case DvOperator.Equal:
                            return (int)Param.Value == (int)ConditionValue;
                        case DvOperator.Less:
                            return (int)Param.Value < (int)ConditionValue;
                        case DvOperator.Greather:
                            return (int)Param.Value > (int)ConditionValue;
                        case DvOperator.LessEqual:
                            return (int)Param.Value <= (int)ConditionValue;
                        case DvOperator.GreatherEqual:
                            return (int)Param.Value >= (int)ConditionValue;
                        case DvOperator.NoEqual:
                            return !((int)Param.Value == (int)ConditionValue);
                    }
                    break;
                case DvPropertyType.REAL:
                    switch (Operator)
                    {
                        case DvOperator.Equal:
                            return Math.Abs((float)Param.Value - (float)ConditionValue) < 0.0001;
                        case DvOperator.Less:
                            return (float)Param.Value - (float)ConditionValue < -0.0001;
                        case DvOperator.Greather:
                            return (float)Param.Value - (float)ConditionValue > 0.0001;
                        case DvOperator.LessEqual:
                            return (float)Param.Value <= (float)ConditionValue;
                        case DvOperator.GreatherEqual:
                            return (float)Param.Value >= (float)ConditionValue;
                        case DvOperator.NoEqual:
                            return !((float)Param.Value == (float)ConditionValue);
                    }
                    break;
                case DvPropertyType.STRING:
                    switch (Operator)
                    {
                        case DvOperator.Equal:
                            // String == compares by ordinal value and treats two nulls as equal.
                            return (string)Param.Value == (string)ConditionValue;
                        case DvOperator.NoEqual:
                            return (string)Param.Value != (string)ConditionValue;
                    }
                    break;
            }
            // Reached when the type has no case for the operator, such as < on a STRING property,
            // which counts as not met.
            return false;
        }
    }
}
