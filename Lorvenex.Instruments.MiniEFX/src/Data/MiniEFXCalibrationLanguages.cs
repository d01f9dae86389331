using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
    /// <summary>
    /// A reduced list for the language calibration.
    /// </summary>
    public class MiniEFXCalibrationLanguages
    {
        /// <summary>
        /// Cached on first read of Languages; see that property for the lazy build.
        /// </summary>
        private static IEnumerable<Language> languages;

        /// <summary>
        /// Gets a static Language object representing German.
        /// </summary>
        public static Language German { get { return Lorvenex.Data.Languages.German; } }
        
        /// <summary>
        /// Gets a static Language object representing English.
        /// </summary>
        public static Language English { get { return Lorvenex.Data.Languages.English; } }
        
        /// <summary>
        /// Gets a static Language object representing French.
        /// </summary>
        public static Language French { get { return Lorvenex.Data.Languages.French; } }
        
        /// <summary>
        /// Gets a static Language object representing Croatian.
        /// </summary>
        public static Language Croatian { get { return Lorvenex.Data.Languages.Croatian; } }
        
        /// <summary>
        /// Gets a static Language object representing Czech.
        /// </summary>
        public static Language Czech { get { return Lorvenex.Data.Languages.Czech; } }
        
        /// <summary>
        /// Gets a static Language object representing Dutch.
        /// </summary>
        public static Language Dutch { get { return Lorvenex.Data.Languages.Dutch; } }
        
        /// <summary>
        /// Gets a static Language object representing Thai.
        /// </summary>
        public static Language Thai { get { return Lorvenex.Data.Languages.Thai; } }
        
        /// <summary>
        /// Gets a static Language object representing Indonesian.
        /// </summary>
        public static Language Indonesian { get { return Lorvenex.Data.Languages.Indonesian; } }
        
        /// <summary>
        /// Gets a static Language object representing Korean.
        /// </summary>
        public static Language Korean { get { return Lorvenex.Data.Languages.Korean; } }
        
        /// <summary>
        /// Gets a static Language object representing Japanese.
        /// </summary>
        public static Language Japanese { get { return Lorvenex.Data.Languages.Japanese; } }
        
        /// <summary>
        /// Gets a static Language object representing Portuguese.
        /// </summary>
        public static Language Portuguese { get { return Lorvenex.Data.Languages.Portuguese; } }
        
        /// <summary>
        /// Gets a static Language object representing Hungarian.
        /// </summary>
        public static Language Hungarian { get { return Lorvenex.Data.Languages.Hungarian; } }
        
        /// <summary>
        /// Gets a static Language object representing Turkish.
        /// </summary>
        public static Language Turkish { get { return Lorvenex.Data.Languages.Turkish; } }
        
        /// <summary>
        /// Gets a static Language object representing Swedish.
        /// </summary>
        public static Language Swedish { get { return Lorvenex.Data.Languages.Swedish; } }
        
        /// <summary>
        /// Gets a static Language object representing Slovenian.
        /// </summary>
        public static Language Slovenian { get { return Lorvenex.Data.Languages.Slovenian; } }
        
        /// <summary>
        /// Gets a static Language object representing Slovak.
        /// </summary>
        public static Language Slovak { get { return Lorvenex.Data.Languages.Slovak; } }
        
        /// <summary>
        /// Gets a static Language object representing Russian.
        /// </summary>
        public static Language Russian { get { return Lorvenex.Data.Languages.Russian; } }
        
        /// <summary>
        /// Gets a static Language object representing Polish.
        /// </summary>
        public static Language Polish { get { return Lorvenex.Data.Languages.Polish; } }
        
        /// <summary>
        /// Gets a static Language object representing Norwegian.
        /// </summary>
        public static Language Norwegian { get { return Lorvenex.Data.Languages.Norwegian; } }
        
        /// <summary>
        /// Gets a static Language object representing Italian.
        /// </summary>
        public static Language Italian { get { return Lorvenex.Data.Languages.Italian; } }
        
        /// <summary>
        /// Gets a static Language object representing Spanish.
        /// </summary>
        public static Language Spanish { get { return Lorvenex.Data.Languages.Spanish; } }
        
        /// <summary>
        /// Gets a static Language object representing Vietnamese.
        /// </summary>
        public static Language Vietnamese { get { return Lorvenex.Data.Languages.Vietnamese; } }
        
        /// <summary>
        /// Gets a static Language object representing Arabic.
        /// </summary>
        public static Language Arabic { get { return Lorvenex.Data.Languages.Arabic; } }
        
        /// <summary>
        /// Gets a static Language object representing Chinese_Classical.
        /// </summary>
        public static Language Chinese_Classical { get { return Lorvenex.Data.Languages.Chinese_Classical; } }
        
        /// <summary>
        /// Gets a static Language object representing Chinese_Simplified.
        /// </summary>
        public static Language Chinese_Simplified { get { return Lorvenex.Data.Languages.Chinese_Simplified; } }
        
        /// <summary>
        /// Gets a static Language object representing Farsi.
        /// </summary>
        public static Language Farsi { get { return Lorvenex.Data.Languages.Farsi; } }
        
        /// <summary>
        /// Gets a static Language object representing Serbian.
        /// </summary>
        public static Language Serbian { get { return Lorvenex.Data.Languages.Serbian; } }
        /// <summary>
        /// A reduced list for the language calibration.
        /// </summary>
        public static IEnumerable<Language> Languages
        {
            // Built once by reflection over this class's static Language properties, so adding a
            // property here adds it to the list.
            get
            {
                // The null check is not locked, so concurrent first reads may each build an equal
                // list.
                if (languages == null)
                    languages = EnumOperations.GetEnumItems<MiniEFXCalibrationLanguages, Language>().ToList();
                // ToList makes a fixed snapshot, so later reads return the same cached instance.
                return languages;
            }
        }
    }
}
