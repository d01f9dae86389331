/*
 * Reads the current language with command 372 and maps its name to one of the languages the caller
 * supplies.
 */
using Lorvenex.Data;
using Lorvenex.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class GetLanguageCommand : InstrumentXmlCommand<Language, DataValueCollection, IEnumerable<Language> >
    {        
        public GetLanguageCommand(Instrument instrument) : base(instrument, 372, "GetLanguage")
        {
        }

        /// <summary>
        /// The list travels through DoRun to HandleResultReturn as the third type argument and must
        /// not be null.
        /// </summary>
        public Language Run(IEnumerable<Language> languages)
        {
            Guard.ThrowArgumentNullException(languages);
            return this.DoRun(languages);
        }
        
        protected override Language HandleResultReturn(DataValueCollection items, IEnumerable<Language> languages)
        {
            var lang = items.GetValueString("Language");
            // Matching is by exact Name and the first match wins; a name absent from the list
            // throws IndexOutOfRangeException.
            var result = languages.FirstOrDefault(l => l.Name == lang);
            if(result == null)
            {
                throw new IndexOutOfRangeException("Result language out of range.");
            }
            return result;
        }
    }
}
