/*
 * Appends a fixed set of 22 development scales to a caller-supplied list, with consecutive ids
 * from 5300 to 5321 in call order. Each scale gets its description from resources by id, and its
 * Value is Unknown.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Common
{
    public class DevelopmentDeviceScaleParameters
    {
        internal void AddAllDevelopmentScales(List<DeviceScaleParameter> scales)
        {
            // Ids follow call order, so inserting or reordering a call shifts the id of every
            // scale after it.
            var id = 5300;
            // Sichtbar WA
            AddScale(scales, "Sichtbar Wa", "Sa", id++);
            // Sichtbar WB
            AddScale(scales, "Sichtbar Wb", "Sb", id++);
            // Sichtbar WC
            AddScale(scales, "Sichtbar Wc", "Sc", id++);
            // Sichtbar WD
            AddScale(scales, "Sichtbar Wd", "Sd", id++);
            // Sichtbar WE
            AddScale(scales, "Sichtbar We", "Se", id++);
            // Sichtbar LW
            AddScale(scales, "Sichtbar Lw", "SL", id++);
            // Sichtbar SW
            AddScale(scales, "Sichtbar Sw", "SS", id++);

            // IR WA
            AddScale(scales, "IR Wa", "Ua", id++);
            // IR WB
            AddScale(scales, "IR Wb", "Ub", id++);
            // IR WC
            AddScale(scales, "IR Wc", "Uc", id++);
            // IR WD
            AddScale(scales, "IR Wd", "Ud", id++);
            // IR WE
            AddScale(scales, "IR We", "Ue", id++);
            // IR LW
            AddScale(scales, "IR Lw", "UL", id++);
            // IR SW
            AddScale(scales, "IR Sw", "US", id++);

            AddScale(scales, "Sichtbar W1", "S1", id++);
            AddScale(scales, "Sichtbar W2", "S2", id++);
            AddScale(scales, "Sichtbar W3", "S3", id++);
            AddScale(scales, "Sichtbar W4", "S4", id++);

            AddScale(scales, "IR W1", "U1", id++);
            AddScale(scales, "IR W2", "U2", id++);
            AddScale(scales, "IR W3", "U3", id++);
            // This is the last scale, so the id is used without incrementing. It receives 5321.
            AddScale(scales, "IR W4", "U4", id);
        }

        /// <summary>
        /// The id constructor loads the resource description. LongName and ShortName are then set
        /// from the arguments.
        /// </summary>
        private void AddScale(List<DeviceScaleParameter> scales, string name, string shortName, int id)
        {
            scales.Add(new DeviceScaleParameter(id)
            {
                LongName = name,
                ShortName = shortName,
                Value = ScaleMeasureValue.Unknown,
            });
        }
    }
}
