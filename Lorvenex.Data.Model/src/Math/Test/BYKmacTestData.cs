/*
 * Holds one set of test readings: spectra at several angles plus graininess and sparkle scale
 * values. It copies them into a MeasureValue as Spectrum and ScaleValue items. Values come only
 * from the long constructor. The XDocument constructor just rejects null and sets nothing, which
 * leaves the arrays null and the scalars zero.
 */
using Lorvenex.Data.Math;
using System.Xml.Linq;

namespace Lorvenex.Data.Math.Test
{
    public class BYKmacTestData
    {
        public BYKmacTestData(XDocument document)
        {
            if (document == null)
                throw new System.ArgumentNullException(nameof(document));
        }

        /// <summary>
        /// The arrays are stored by reference, not copied. The sparkle parameters go intensity,
        /// area, grade, each for angles 15, 45 and 75.
        /// </summary>
        public BYKmacTestData(
            float[] n15,
            float[] p15,
            float[] p25,
            float[] p45,
            float[] p75,
            float[] p110,
            float[] cem,
            float[] cab, 
            float graininess,
            float si15,
            float si45,
            float si75,
            float sa15,
            float sa45,
            float sa75,
            float sg15,
            float sg45,
            float sg75)
        {
            N15 = n15;
            P15 = p15;
            P25 = p25;
            P45 = p45;
            P75 = p75;
            P110 = p110;
            CEm = cem;
            CAB = cab;
            Graininess = graininess;
            SparkleInt15 = si15;
            SparkleInt45 = si45;
            SparkleInt75 = si75;
            SparkleArea15 = sa15;
            SparkleArea45 = sa45;
            SparkleArea75 = sa75;
            SparkleGrade15 = sg15;
            SparkleGrade45 = sg45;
            SparkleGrade75 = sg75;
        }

        public float[] N15 { get; private set; }
        public float[] P15 { get; private set; }
        public float[] P25 { get; private set; }
        public float[] P45 { get; private set; }
        public float[] P75 { get; private set; }
        public float[] P110 { get; private set; }
        public float[] CEm { get; private set; }
        public float[] CAB { get; private set; }
        /// <summary>
        /// The scalar readings are public writable fields, unlike the array properties, which have
        /// private setters.
        /// </summary>
        public float Graininess;
        public float SparkleInt15;
        public float SparkleInt45;
        public float SparkleInt75;
        public float SparkleArea15;
        public float SparkleArea45;
        public float SparkleArea75;
        public float SparkleGrade15;
        public float SparkleGrade45;
        public float SparkleGrade75;

        /// <summary>
        /// Appends to value.Items in a fixed order: six spectra, then CAB and CEm when present,
        /// then ten scale values. Existing items are kept, so calling it twice duplicates every
        /// entry.
        /// </summary>
        public void FillMeasureValue(MeasureValue value)
        {
            // N15 goes under -15 and the P arrays under their positive numbers. These six have no
            // null check.
            value.Items.Add(new Spectrum(-15, N15));
            value.Items.Add(new Spectrum(15, P15));
            value.Items.Add(new Spectrum(25, P25));
            value.Items.Add(new Spectrum(45, P45));
            value.Items.Add(new Spectrum(75, P75));
            value.Items.Add(new Spectrum(110, P110));
            // CAB and CEm are passed as 1045 and 2045 in the same slot as the angles, and each is
            // skipped when null.
            if (CAB != null)
                value.Items.Add(new Spectrum(1045, CAB));
            if (CEm != null)
                value.Items.Add(new Spectrum(2045, CEm));
            // The scale ids come from NumberRange. The sparkle order here is area, intensity,
            // grade, which differs from the constructor's parameter order.
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdGraininess, Graininess));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleArea15, SparkleArea15));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleArea45, SparkleArea45));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleArea75, SparkleArea75));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleInt15, SparkleInt15));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleInt45, SparkleInt45));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleInt75, SparkleInt75));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleGrade15, SparkleGrade15));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleGrade45, SparkleGrade45));
            value.Items.Add(new ScaleValue(NumberRange.ScaleIdSparkleGrade75, SparkleGrade75));
        }
    }
}
