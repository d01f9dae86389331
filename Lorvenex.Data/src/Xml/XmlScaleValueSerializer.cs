/*
 * Serializes a ScaleValue by adding attributes to the float data-value handling of its base class.
 * Min, max and standard deviation are always written, two integer positions only when set, and a
 * state as text. The state text is produced by one ConvertState overload and read back through a
 * dictionary built from that same overload, so both directions share one set of texts. A
 * NotRelevant state is not written, and any text missing from the dictionary reads back as
 * NotRelevant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlScaleValueSerializer : XmlDataValueFloatSerializer
    {
        public XmlScaleValueSerializer() 
        : base("ScaleValue", typeof(ScaleValue))
        { }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var dataValue = (ScaleValue)element;

            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            
            WriteAttributeFloat(xmlElement, xmlOption, "Min", dataValue.MinValue);
            WriteAttributeFloat(xmlElement, xmlOption, "Max", dataValue.MaxValue);
            WriteAttributeFloat(xmlElement, xmlOption, "StdDev", dataValue.StdDev);
            if (dataValue.TransferPosition.HasValue)
            {
                WriteAttributeInt32(xmlElement, "TransferPosition", dataValue.TransferPosition.Value);
            }
            if (dataValue.DisplayPosition.HasValue)
            {
                WriteAttributeInt32(xmlElement, "DisplayPosition", dataValue.DisplayPosition.Value);
            }

            // NotRelevant is left out here, and unknown text parses to NotRelevant, so both
            // directions treat it as the no-state case.
            if(dataValue.State != ScaleValueState.NotRelevant)
            {
                WriteAttributeString(xmlElement, "State", ConvertState(dataValue.State));
            }
            
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var dataValue = (ScaleValue)item;

            base.ParseElement(parent, element, item);

            ReadAttributeFloat(element, "Min", v => dataValue.MinValue = v);
            ReadAttributeFloat(element, "Max", v => dataValue.MaxValue = v);
            ReadAttributeFloat(element, "StdDev", v => dataValue.StdDev = v);
            ReadAttributeInt32(element, "TransferPosition", v => dataValue.TransferPosition = v);
            ReadAttributeInt32(element, "DisplayPosition", v => dataValue.DisplayPosition = v);
            // Parsing the state never fails on unrecognized text; see ConvertState(string).
            ReadAttributeString(element, "State", v => dataValue.State = ConvertState(v));
        }

        public override object CreateData()
        {
            return new ScaleValue();
        }

        /// <summary>
        /// Every listed text equals its member name, so for the listed cases this matches
        /// state.ToString().
        /// </summary>
        private static string ConvertState(ScaleValueState state)
        {
            switch (state)
            {
                case ScaleValueState.Ok:
                    return "Ok";
                case ScaleValueState.NotOk:
                    return "NotOk";
                case ScaleValueState.Blue:
                    return "Blue";
                case ScaleValueState.Green:
                    return "Green";
                case ScaleValueState.Red:
                    return "Red";
                case ScaleValueState.Yellow:
                    return "Yellow";
                case ScaleValueState.Warning:
                    return "Warning";
                case ScaleValueState.Failed:
                    return "Failed";
                case ScaleValueState.BlueWarning:
                    return "BlueWarning";
                case ScaleValueState.GreenWarning:
                    return "GreenWarning";
                case ScaleValueState.RedWarning:
                    return "RedWarning";
                case ScaleValueState.YellowWarning:
                    return "YellowWarning";
                case ScaleValueState.NotOkWarning:
                    return "NotOkWarning";
                default:
                    return state.ToString();
            }
        }

        /// <summary>
        /// Reverse lookup built from every distinct enum value. States without a case here use
        /// their enum name, so every text is unique.
        /// </summary>
        private static Dictionary<string, ScaleValueState> stateDic = Enum.GetValues(typeof(ScaleValueState)).Cast<ScaleValueState>().Distinct()
            .Select(s => new { Text = ConvertState(s), State = s })
            .ToDictionary(k => k.Text, v => v.State);

        /// <summary>
        /// The dictionary uses the default case-sensitive ordinal string comparison. Example:
        /// "Warning" gives Warning, while "warning" or "Unknown" gives NotRelevant.
        /// </summary>
        private static ScaleValueState ConvertState(string state)
        {
            // The table was built with Distinct, so enum members sharing one numeric value produce
            // a single key instead of a duplicate-key error in ToDictionary.
            if(!stateDic.TryGetValue(state, out var result))
            {
                return ScaleValueState.NotRelevant;
            }

            return result;
        }
    }
}
