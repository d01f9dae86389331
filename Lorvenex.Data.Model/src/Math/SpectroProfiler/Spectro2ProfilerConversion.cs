/*
 * Translates tolerance methods between four forms: the profiler enum, a display name, a
 * solid-colour measure method and a UserTypeValue. One static table, filled once in the static
 * constructor, holds a row per method, and every public method runs a linear first-match search
 * over it. Lookups by UserTypeValue or by enum throw when nothing matches. Lookups by name ignore
 * case and either throw or return a caller-supplied default. The facade overload reads the method
 * stored on a StandardFascade and hands it to the UserTypeValue lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Math.SpectroProfiler
{
    public static class Spectro2ProfilerConversion
    {
        /// <summary>
        /// Shared, read-only after the static constructor, and searched in insertion order, so if
        /// two rows ever matched the same key the earlier row would win.
        /// </summary>
        private static readonly List<ToleranceMethodeRelation> toleranceMethodeDictionary;

        static Spectro2ProfilerConversion()
        {
            // Eight rows, one per profiler method; each row ties the enum, its display name, the
            // measure method and the UserTypeValue together, so adding a method means adding one
            // row here and a case in the weighting switch of the wrapper.
            toleranceMethodeDictionary = new List<ToleranceMethodeRelation>();
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dEStar,    "dE*",    Common.SolidColorMeasureMethod.dEStar, SpectroGuideToleranceMethodeEnum.dEStar));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dEcmc,     "dE cmc", Common.SolidColorMeasureMethod.deCMC, SpectroGuideToleranceMethodeEnum.dEcmc));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dEStar94,  "dEStar94", Common.SolidColorMeasureMethod.de94, SpectroGuideToleranceMethodeEnum.dEStar94));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dE_2000,   "dE2000", Common.SolidColorMeasureMethod.dE2000, SpectroGuideToleranceMethodeEnum.dE2000));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dE99,      "dE99", Common.SolidColorMeasureMethod.dE99, SpectroGuideToleranceMethodeEnum.dE99));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dEh,       "dEh", Common.SolidColorMeasureMethod.dEh, SpectroGuideToleranceMethodeEnum.dEh));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.XYZ,       "XYZ", Common.SolidColorMeasureMethod.Xyz, SpectroGuideToleranceMethodeEnum.Xyz));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode.dE99o,     "dE99o", Common.SolidColorMeasureMethod.dE99o, SpectroGuideToleranceMethodeEnum.dE99o));
        }
        
        public static TSpectro2ProfilerToleranceMethode ConvertToleranceMethode(UserTypeValue toleranceMethode)
        {
            if (toleranceMethode == null)
                throw new ArgumentNullException(nameof(toleranceMethode));

            // Matches on the UserTypeValue with ==; a value not in the table throws
            // IndexOutOfRangeException rather than returning a default.
            var methodeDictionaryElement = toleranceMethodeDictionary.FirstOrDefault(i => i.ToleranceMethode == toleranceMethode);
            if (methodeDictionaryElement == null)
                throw new IndexOutOfRangeException();

            return methodeDictionaryElement.TToleranceMethode;
        }

        /// <summary>
        /// Same lookup as the enum conversion above, but returns the measure method of the matching
        /// row.
        /// </summary>
        public static Common.SolidColorMeasureMethod ConvertToleranceMethodeToMeasureMethode(UserTypeValue toleranceMethode)
        {
            if (toleranceMethode == null)
                throw new ArgumentNullException(nameof(toleranceMethode));

            var methodeDictionaryElement = toleranceMethodeDictionary.FirstOrDefault(i => i.ToleranceMethode == toleranceMethode);
            if (methodeDictionaryElement == null)
                throw new IndexOutOfRangeException();

            return methodeDictionaryElement.MeasureMethod;
        }


        public static TSpectro2ProfilerToleranceMethode ConvertToleranceMethode(StandardFascade fascade)
        {
            if (fascade == null)
                throw new ArgumentNullException(nameof(fascade));

            UserTypeValue toleranceMethode = null;
            // When the facade has no tolerance method or its value is null, toleranceMethode stays
            // null and the call below throws ArgumentNullException.
            if (fascade.ToleranceMethode?.Value != null)
            {
                var resultTypedValue = fascade.ToleranceMethode.Value;
                toleranceMethode = resultTypedValue;
            }

            return ConvertToleranceMethode(toleranceMethode);
        }

        /// <summary>
        /// Returns the display name of the first matching row, or null for an enum value that has
        /// no row.
        /// </summary>
        public static string ConvertToleranceMethodeToString(TSpectro2ProfilerToleranceMethode methode)
        {
            var result = toleranceMethodeDictionary.FirstOrDefault(i => i.TToleranceMethode == methode);
            return result?.Name;
        }

        public static TSpectro2ProfilerToleranceMethode ConvertToleranceMethodeToEnum(string methode)
        {
            // Name match uses invariant culture and ignores case, so "DE CMC" finds the "dE cmc"
            // row and returns dEcmc; a null or unknown name matches nothing.
            var result = toleranceMethodeDictionary.FirstOrDefault(v => string.Equals(methode, v.Name, StringComparison.InvariantCultureIgnoreCase));

            if (result == null)
                throw new ArgumentOutOfRangeException(nameof(methode), "Unknown method " + methode);

            return result.TToleranceMethode;
        }

        /// <summary>
        /// Same name match, but an unknown or null name returns defaultValue instead of throwing.
        /// </summary>
        public static TSpectro2ProfilerToleranceMethode ConvertToleranceMethodeToEnum(string methode, TSpectro2ProfilerToleranceMethode defaultValue)
        {
            var result = toleranceMethodeDictionary.FirstOrDefault(v => string.Equals(methode, v.Name, StringComparison.InvariantCultureIgnoreCase));

            if (result == null)
                return defaultValue;

            return result.TToleranceMethode;
        }

        public static UserTypeValue ConvertToleranceMethodeToToleranceEnum(TSpectro2ProfilerToleranceMethode methode)
        {
            // Reverse lookup from enum to UserTypeValue; an enum value with no row throws, with
            // the parameter name as the message.
            var result = toleranceMethodeDictionary.FirstOrDefault(v => v.TToleranceMethode == methode);

            if (result == null)
                throw new IndexOutOfRangeException(nameof(methode));

            return result.ToleranceMethode;
        }

        /// <summary>
        /// Enum-keyed counterpart of the UserTypeValue overload with the same name; unmapped values
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static Common.SolidColorMeasureMethod ConvertToleranceMethodeToMeasureMethode(TSpectro2ProfilerToleranceMethode methode)
        {
            var result = toleranceMethodeDictionary.FirstOrDefault(v => v.TToleranceMethode == methode);

            if (result == null)
                throw new IndexOutOfRangeException(nameof(methode));

            return result.MeasureMethod;
        }

        /// <summary>
        /// One immutable table row; note that its constructor takes the enum first and the name
        /// second, an order unlike that of its properties.
        /// </summary>
        class ToleranceMethodeRelation
        {
            public string Name { get; }
            public TSpectro2ProfilerToleranceMethode TToleranceMethode { get; }
            public Common.SolidColorMeasureMethod MeasureMethod { get; }
            public UserTypeValue ToleranceMethode { get; }

            public ToleranceMethodeRelation(TSpectro2ProfilerToleranceMethode tToleranceMethode, string name, Common.SolidColorMeasureMethod measureMethode, UserTypeValue toleranceMethode)
            {
                Name = name;
                TToleranceMethode = tToleranceMethode;
                ToleranceMethode = toleranceMethode;
                MeasureMethod = measureMethode;
            }
        }
    }
}
