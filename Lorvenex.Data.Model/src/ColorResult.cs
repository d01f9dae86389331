/*
 * Holds five channels, L, a, b, c and h, each a ColorScaleResult with six angle slots, plus
 * optional flop, emission and fluorescence values. AngleResults presents the filled slots as
 * ColorAngleResult views over this object. GetScaleValues and GetScaleValuesAsDelta flatten the
 * grid into ScaleValues whose Ids are a per-angle base plus a per-channel offset. ToAverage and
 * GetDelta combine results slot by slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data
{
    public class ColorResult
    {
        public ColorResult()
        {
            L = new ColorScaleResult();
            a = new ColorScaleResult();
            b = new ColorScaleResult();
            c = new ColorScaleResult();
            h = new ColorScaleResult();
        }

        public ColorScaleResult L { get; }
        public ColorScaleResult a { get; }
        public ColorScaleResult b { get; }
        public ColorScaleResult c { get; }
        public ColorScaleResult h { get; }

        /// <summary>
        /// Keeps an index from 0 to 5 when any channel has a value there. New view objects are
        /// created on each enumeration, all sharing this instance's arrays.
        /// </summary>
        public IEnumerable<ColorAngleResult> AngleResults =>
            new[] {0, 1, 2, 3, 4, 5}.Where(
                i => L.Values[i].HasValue || a.Values[i].HasValue || b.Values[i].HasValue || c.Values[i].HasValue || h.Values[i].HasValue)
            .Select(i => new ColorAngleResult(this, i));

        public float? Flop { get; set; }

        public float? IntEmission { get; set; }

        public bool? IsFluorescent { get; set; }

        /// <summary>
        /// For each angle, the base Id comes from PhysicalDeviceDictionary. For example, if only L
        /// and h are set at P45, the result holds BYKmacColorL45.Id + 0 and + 4. Flop and
        /// IntEmission are appended after the angles, only when set.
        /// </summary>
        public IEnumerable<ScaleValue> GetScaleValues()
        {
            var result = new List<ScaleValue>();

            AddScaleResult(result, m => m.N15, PhysicalDeviceDictionary.BYKmacColorLMinus15.Id);
            AddScaleResult(result, m => m.P15, PhysicalDeviceDictionary.BYKmacColorL15.Id);
            AddScaleResult(result, m => m.P25, PhysicalDeviceDictionary.BYKmacColorL25.Id);
            AddScaleResult(result, m => m.P45, PhysicalDeviceDictionary.BYKmacColorL45.Id);
            AddScaleResult(result, m => m.P75, PhysicalDeviceDictionary.BYKmacColorL75.Id);
            AddScaleResult(result, m => m.P110, PhysicalDeviceDictionary.BYKmacColorL110.Id);

            if (Flop.HasValue)
            {
                result.Add(new ScaleValue(NumberRange.Id_Fd.Id, Flop.Value));
            }

            if (IntEmission.HasValue)
            {
                result.Add(new ScaleValue(NumberRange.Id_LorvenexMacIntEmission.Id, IntEmission.Value));
            }

            return result;
        }

        /// <summary>
        /// Same flattening with the delta Id bases. Flop and IntEmission are not included here.
        /// </summary>
        public IEnumerable<ScaleValue> GetScaleValuesAsDelta()
        {
            var result = new List<ScaleValue>();

            AddScaleResult(result, m => m.N15, NumberRange.Id_dLminus15.Id);
            AddScaleResult(result, m => m.P15, NumberRange.Id_dL15.Id);
            AddScaleResult(result, m => m.P25, NumberRange.Id_dL25.Id);
            AddScaleResult(result, m => m.P45, NumberRange.Id_dL45.Id);
            AddScaleResult(result, m => m.P75, NumberRange.Id_dL75.Id);
            AddScaleResult(result, m => m.P110, NumberRange.Id_dL110.Id);

            return result;
        }

        /// <summary>
        /// loadData picks one angle slot. The channels L, a, b, c and h add offsets 0–4 to scaleId,
        /// and null slots are skipped, so the Ids produced can have gaps.
        /// </summary>
        private void AddScaleResult(List<ScaleValue> result, Func<ColorScaleResult, float?> loadData, int scaleId)
        {
            if (loadData(L).HasValue)
            {
                result.Add(new ScaleValue(scaleId + 0, loadData(L).Value));
            }
            if (loadData(a).HasValue)
            {
                result.Add(new ScaleValue(scaleId + 1, loadData(a).Value));
            }
            if (loadData(b).HasValue)
            {
                result.Add(new ScaleValue(scaleId + 2, loadData(b).Value));
            }
            if (loadData(c).HasValue)
            {
                result.Add(new ScaleValue(scaleId + 3, loadData(c).Value));
            }
            if (loadData(h).HasValue)
            {
                result.Add(new ScaleValue(scaleId + 4, loadData(h).Value));
            }
        }


        /// <summary>
        /// Returns null for a null or empty list. Nullable Average skips nulls and gives null only
        /// when every entry is null; for example, L values 2, null and 4 average to 3. Flop,
        /// IntEmission and IsFluorescent are not carried over and stay null.
        /// </summary>
        public static ColorResult ToAverage(IList<ColorResult> colors)
        {
            if (colors == null || !colors.Any()) 
            {
                return null;
            }

            var average = new ColorResult();

            foreach (var angle in ScaleAngleHelper.GetAllColorAngles())
            {
                var index = ScaleAngleHelper.GetColorAngleIndex(angle);

                average.L.Values[index] = colors.Select(c => c.L.Values[index]).Average();
                average.a.Values[index] = colors.Select(c => c.a.Values[index]).Average();
                average.b.Values[index] = colors.Select(c => c.b.Values[index]).Average();
                average.c.Values[index] = colors.Select(c => c.c.Values[index]).Average();
                average.h.Values[index] = colors.Select(c => c.h.Values[index]).Average();
            }
            return average;
        }

        /// <summary>
        /// Null inputs throw ArgumentException with the argument name as its message.
        /// </summary>
        public static ColorResult GetDelta(ColorResult standard, ColorResult measure)
        {
            if (standard == null) { throw new ArgumentException("standard"); }
            if (measure == null) { throw new ArgumentException("measure"); }

            var delta = new ColorResult();

            foreach (var angle in ScaleAngleHelper.GetAllColorAngles())
            {
                
                var index = ScaleAngleHelper.GetColorAngleIndex(angle);

                // Lifted subtraction gives null if either side is null; for example, a measure L
                // of 52.1 against a standard of 50.0 gives 2.1. Flop, IntEmission and
                // IsFluorescent are left unset on the delta.
                delta.L.Values[index] = measure.L.Values[index] - standard.L.Values[index];
                delta.a.Values[index] = measure.a.Values[index] - standard.a.Values[index];
                delta.b.Values[index] = measure.b.Values[index] - standard.b.Values[index];
                delta.c.Values[index] = measure.c.Values[index] - standard.c.Values[index];
                delta.h.Values[index] = measure.h.Values[index] - standard.h.Values[index];
            }
            return delta;
        }
    }
}
