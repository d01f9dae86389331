/*
 * Supplies one shared Language instance per supported language, 36 in all, each created once by
 * the static constructor. Most names are the property name in lower case, so German becomes
 * "german". The regional and Chinese variants use hand-written names containing a space. Only the
 * static constructor assigns the properties, so every property returns the same instance for the
 * life of the process.
 */
using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// Holds no instance state; all members are static.
    /// </summary>
    public sealed class Languages
    {
        #region Properties
        public static Language German { get; private set; }
        public static Language English { get; private set; }
        public static Language French { get; private set; }
        public static Language Croatian { get; private set; }
        public static Language Czech { get; private set; }
        public static Language Dutch { get; private set; }
        public static Language Thai { get; private set; }
        public static Language Indonesian { get; private set; }
        public static Language Korean { get; private set; }
        public static Language Lithuanian { get; private set; }
        public static Language Romanian { get; private set; }
        public static Language Greek { get; private set; }
        public static Language Chinese { get; private set; }
        public static Language Japanese { get; private set; }
        public static Language Portuguese { get; private set; }
        public static Language Hungarian { get; private set; }
        public static Language Finnish { get; private set; }
        public static Language Danish { get; private set; }
        public static Language SouthAmericanPortuguese { get; private set; }
        public static Language LatinAmericanSpanish { get; private set; }
        public static Language Turkish { get; private set; }
        public static Language Swedish { get; private set; }
        public static Language Slovenian { get; private set; }
        public static Language Slovak { get; private set; }
        public static Language Russian { get; private set; }
        public static Language Polish { get; private set; }
        public static Language Norwegian { get; private set; }
        public static Language Italian { get; private set; }
        public static Language Spanish { get; private set; }
        public static Language Vietnamese { get; private set; }
        public static Language Arabic { get; private set; }
        public static Language Chinese_Classical { get; private set; }
        public static Language Chinese_Simplified { get; private set; }
        public static Language Farsi { get; private set; }
        public static Language Serbian { get; private set; }
        public static Language Bulgarian { get; private set; }
        #endregion Properties

        /// <summary>
        /// Runs once, before the first access to any member. The assignments follow a different
        /// order from the declarations, but no line reads another property, so the order has no
        /// effect. Each of the 36 properties is assigned exactly once here.
        /// </summary>
        static Languages()
        {
            // ToLower applies the current culture's casing rules; under common cultures "German"
            // becomes "german".
            German = new Language(nameof(German).ToLower());
            English = new Language(nameof(English).ToLower());
            French = new Language(nameof(French).ToLower());
            Croatian = new Language(nameof(Croatian).ToLower());
            Czech = new Language(nameof(Czech).ToLower());
            Dutch = new Language(nameof(Dutch).ToLower());
            Spanish = new Language(nameof(Spanish).ToLower());
            Italian = new Language(nameof(Italian).ToLower());
            Norwegian = new Language(nameof(Norwegian).ToLower());
            Polish = new Language(nameof(Polish).ToLower());
            Russian = new Language(nameof(Russian).ToLower());
            Slovak = new Language(nameof(Slovak).ToLower());
            Slovenian = new Language(nameof(Slovenian).ToLower());
            Swedish = new Language(nameof(Swedish).ToLower());
            Turkish = new Language(nameof(Turkish).ToLower());
            // nameof is evaluated at compile time and reads no property value. The name is "la
            // spanish" whether or not Spanish has been assigned yet.
            LatinAmericanSpanish = new Language("la " + nameof(Spanish).ToLower());
            // Gives "sa portuguese" even though Portuguese itself is assigned only later.
            SouthAmericanPortuguese = new Language("sa " + nameof(Portuguese).ToLower());
            Danish = new Language(nameof(Danish).ToLower());
            Finnish = new Language(nameof(Finnish).ToLower());
            Hungarian = new Language(nameof(Hungarian).ToLower());
            Portuguese = new Language(nameof(Portuguese).ToLower());
            Japanese = new Language(nameof(Japanese).ToLower());
            // Plain Chinese stays "chinese", which keeps it distinct from the two variants below.
            Chinese = new Language(nameof(Chinese).ToLower());
            Greek = new Language(nameof(Greek).ToLower());
            Romanian = new Language(nameof(Romanian).ToLower());
            Lithuanian = new Language(nameof(Lithuanian).ToLower());
            Korean = new Language(nameof(Korean).ToLower());
            Indonesian = new Language(nameof(Indonesian).ToLower());
            Thai = new Language(nameof(Thai).ToLower());
            Vietnamese = new Language(nameof(Vietnamese).ToLower());
            Arabic = new Language(nameof(Arabic).ToLower());
            // These names are written out literally, with a space where the property names have an
            // underscore.
            Chinese_Classical = new Language("chinese classical");
            Chinese_Simplified = new Language("chinese simplified");
            Farsi = new Language(nameof(Farsi).ToLower());
            Serbian = new Language(nameof(Serbian).ToLower());
            Bulgarian = new Language(nameof(Bulgarian).ToLower());
        }
    }
}
