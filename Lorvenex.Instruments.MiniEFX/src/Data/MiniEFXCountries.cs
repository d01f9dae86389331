using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
    /// <summary>
    /// A reduced list of countries for the miniEFX.
    /// </summary>
    public sealed class MiniEFXCountries
    {
        /// <summary>
        /// Internal field only. Use property Countries instead.
        /// </summary>
        private static IEnumerable<Country> countries;

        /// <summary>
        /// Gets a static Country object representing Andorra.
        /// </summary>
        public static Country Andorra { get { return Lorvenex.Data.Countries.Andorra; } }
        
        /// <summary>
        /// Gets a static Country object representing Algeria.
        /// </summary>
        public static Country Algeria { get { return Lorvenex.Data.Countries.Algeria; } }
        
        /// <summary>
        /// Gets a static Country object representing Angola.
        /// </summary>
        public static Country Angola { get { return Lorvenex.Data.Countries.Angola; } }
        
        /// <summary>
        /// Gets a static Country object representing Argentinia.
        /// </summary>
        public static Country Argentinia { get { return Lorvenex.Data.Countries.Argentinia; } }
        
        /// <summary>
        /// Gets a static Country object representing Austria.
        /// </summary>
        public static Country Austria { get { return Lorvenex.Data.Countries.Austria; } }
        
        /// <summary>
        /// Gets a static Country object representing Armenia.
        /// </summary>
        public static Country Armenia { get { return Lorvenex.Data.Countries.Armenia; } }
        
        /// <summary>
        /// Gets a static Country object representing Australia.
        /// </summary>
        public static Country Australia { get { return Lorvenex.Data.Countries.Australia; } }
        
        /// <summary>
        /// Gets a static Country object representing Azerbaijan.
        /// </summary>
        public static Country Azerbaijan { get { return Lorvenex.Data.Countries.Azerbaijan; } }
        
        /// <summary>
        /// Gets a static Country object representing Belgium.
        /// </summary>
        public static Country Belgium { get { return Lorvenex.Data.Countries.Belgium; } }
        
        /// <summary>
        /// Gets a static Country object representing Bahrain.
        /// </summary>
        public static Country Bahrain { get { return Lorvenex.Data.Countries.Bahrain; } }
        
        /// <summary>
        /// Gets a static Country object representing Belarus.
        /// </summary>
        public static Country Belarus { get { return Lorvenex.Data.Countries.Belarus; } }
        
        /// <summary>
        /// Gets a static Country object representing Brasil.
        /// </summary>
        public static Country Brasil { get { return Lorvenex.Data.Countries.Brasil; } }
        
        /// <summary>
        /// Gets a static Country object representing Brunei_Darussalam.
        /// </summary>
        public static Country Brunei_Darussalam { get { return Lorvenex.Data.Countries.Brunei_Darussalam; } }
        
        /// <summary>
        /// Gets a static Country object representing Bulgaria.
        /// </summary>
        public static Country Bulgaria { get { return Lorvenex.Data.Countries.Bulgaria; } }
        
        /// <summary>
        /// Gets a static Country object representing Canada.
        /// </summary>
        public static Country Canada { get { return Lorvenex.Data.Countries.Canada; } }
        
        /// <summary>
        /// Gets a static Country object representing Chad.
        /// </summary>
        public static Country Chad { get { return Lorvenex.Data.Countries.Chad; } }
        
        /// <summary>
        /// Gets a static Country object representing China.
        /// </summary>
        public static Country China { get { return Lorvenex.Data.Countries.China; } }
        
        /// <summary>
        /// Gets a static Country object representing Colombia.
        /// </summary>
        public static Country Colombia { get { return Lorvenex.Data.Countries.Colombia; } }
        
        /// <summary>
        /// Gets a static Country object representing Costa_Rica.
        /// </summary>
        public static Country Costa_Rica { get { return Lorvenex.Data.Countries.Costa_Rica; } }
        
        /// <summary>
        /// Gets a static Country object representing Croatia.
        /// </summary>
        public static Country Croatia { get { return Lorvenex.Data.Countries.Croatia; } }
        
        /// <summary>
        /// Gets a static Country object representing Cyprus.
        /// </summary>
        public static Country Cyprus { get { return Lorvenex.Data.Countries.Cyprus; } }
        
        /// <summary>
        /// Gets a static Country object representing Czech_Republic.
        /// </summary>
        public static Country Czech_Republic { get { return Lorvenex.Data.Countries.Czech_Republic; } }
        
        /// <summary>
        /// Gets a static Country object representing Denmark.
        /// </summary>
        public static Country Denmark { get { return Lorvenex.Data.Countries.Denmark; } }
        
        /// <summary>
        /// Gets a static Country object representing Estonia.
        /// </summary>
        public static Country Estonia { get { return Lorvenex.Data.Countries.Estonia; } }
        
        /// <summary>
        /// Gets a static Country object representing Egypt.
        /// </summary>
        public static Country Egypt { get { return Lorvenex.Data.Countries.Egypt; } }
        
        /// <summary>
        /// Gets a static Country object representing El_Salvador.
        /// </summary>
        public static Country El_Salvador { get { return Lorvenex.Data.Countries.El_Salvador; } }
        
        /// <summary>
        /// Gets a static Country object representing Ethiopia.
        /// </summary>
        public static Country Ethiopia { get { return Lorvenex.Data.Countries.Ethiopia; } }
        
        /// <summary>
        /// Gets a static Country object representing Finland.
        /// </summary>
        public static Country Finland { get { return Lorvenex.Data.Countries.Finland; } }
        
        /// <summary>
        /// Gets a static Country object representing Fiji.
        /// </summary>
        public static Country Fiji { get { return Lorvenex.Data.Countries.Fiji; } }
        
        /// <summary>
        /// Gets a static Country object representing France.
        /// </summary>
        public static Country France { get { return Lorvenex.Data.Countries.France; } }
        
        /// <summary>
        /// Gets a static Country object representing Georgia.
        /// </summary>
        public static Country Georgia { get { return Lorvenex.Data.Countries.Georgia; } }
        
        /// <summary>
        /// Gets a static Country object representing Ghana.
        /// </summary>
        public static Country Ghana { get { return Lorvenex.Data.Countries.Ghana; } }
        
        /// <summary>
        /// Gets a static Country object representing Germany.
        /// </summary>
        public static Country Germany { get { return Lorvenex.Data.Countries.Germany; } }
        
        /// <summary>
        /// Gets a static Country object representing Greece.
        /// </summary>
        public static Country Greece { get { return Lorvenex.Data.Countries.Greece; } }
        
        /// <summary>
        /// Gets a static Country object representing Guatemala.
        /// </summary>
        public static Country Guatemala { get { return Lorvenex.Data.Countries.Guatemala; } }
        
        /// <summary>
        /// Gets a static Country object representing Guernsey.
        /// </summary>
        public static Country Guernsey { get { return Lorvenex.Data.Countries.Guernsey; } }
        
        /// <summary>
        /// Gets a static Country object representing Honduras.
        /// </summary>
        public static Country Honduras { get { return Lorvenex.Data.Countries.Honduras; } }
        
        /// <summary>
        /// Gets a static Country object representing Hong_Kong.
        /// </summary>
        public static Country Hong_Kong { get { return Lorvenex.Data.Countries.Hong_Kong; } }
        
        /// <summary>
        /// Gets a static Country object representing Hungary.
        /// </summary>
        public static Country Hungary { get { return Lorvenex.Data.Countries.Hungary; } }
        
        /// <summary>
        /// Gets a static Country object representing Ireland.
        /// </summary>
        public static Country Ireland { get { return Lorvenex.Data.Countries.Ireland; } }
        
        /// <summary>
        /// Gets a static Country object representing Iceland.
        /// </summary>
        public static Country Iceland { get { return Lorvenex.Data.Countries.Iceland; } }
        
        /// <summary>
        /// Gets a static Country object representing India.
        /// </summary>
        public static Country India { get { return Lorvenex.Data.Countries.India; } }
        
        /// <summary>
        /// Gets a static Country object representing Italy.
        /// </summary>
        public static Country Italy { get { return Lorvenex.Data.Countries.Italy; } }
        
        /// <summary>
        /// Gets a static Country object representing Indonesia.
        /// </summary>
        public static Country Indonesia { get { return Lorvenex.Data.Countries.Indonesia; } }
        
        /// <summary>
        /// Gets a static Country object representing Israel.
        /// </summary>
        public static Country Israel { get { return Lorvenex.Data.Countries.Israel; } }
        
        /// <summary>
        /// Gets a static Country object representing Japan.
        /// </summary>
        public static Country Japan { get { return Lorvenex.Data.Countries.Japan; } }
        
        /// <summary>
        /// Gets a static Country object representing Jordan.
        /// </summary>
        public static Country Jordan { get { return Lorvenex.Data.Countries.Jordan; } }
        
        /// <summary>
        /// Gets a static Country object representing Latvia.
        /// </summary>
        public static Country Latvia { get { return Lorvenex.Data.Countries.Latvia; } }
        
        /// <summary>
        /// Gets a static Country object representing Luxembourg.
        /// </summary>
        public static Country Luxembourg { get { return Lorvenex.Data.Countries.Luxembourg; } }
        
        /// <summary>
        /// Gets a static Country object representing Netherlands.
        /// </summary>
        public static Country Netherlands { get { return Lorvenex.Data.Countries.Netherlands; } }
        
        /// <summary>
        /// Gets a static Country object representing Norway.
        /// </summary>
        public static Country Norway { get { return Lorvenex.Data.Countries.Norway; } }
        
        /// <summary>
        /// Gets a static Country object representing Kuwait.
        /// </summary>
        public static Country Kuwait { get { return Lorvenex.Data.Countries.Kuwait; } }
        
        /// <summary>
        /// Gets a static Country object representing Lebanon.
        /// </summary>
        public static Country Lebanon { get { return Lorvenex.Data.Countries.Lebanon; } }
        
        /// <summary>
        /// Gets a static Country object representing Libya.
        /// </summary>
        public static Country Libya { get { return Lorvenex.Data.Countries.Libya; } }
        
        /// <summary>
        /// Gets a static Country object representing Liechtenstein.
        /// </summary>
        public static Country Liechtenstein { get { return Lorvenex.Data.Countries.Liechtenstein; } }
        
        /// <summary>
        /// Gets a static Country object representing Lithuania.
        /// </summary>
        public static Country Lithuania { get { return Lorvenex.Data.Countries.Lithuania; } }
        
        /// <summary>
        /// Gets a static Country object representing Malta.
        /// </summary>
        public static Country Malta { get { return Lorvenex.Data.Countries.Malta; } }
        
        /// <summary>
        /// Gets a static Country object representing Mexico.
        /// </summary>
        public static Country Mexico { get { return Lorvenex.Data.Countries.Mexico; } }
        
        /// <summary>
        /// Gets a static Country object representing Moldova.
        /// </summary>
        public static Country Moldova { get { return Lorvenex.Data.Countries.Moldova; } }
        
        /// <summary>
        /// Gets a static Country object representing Montenegro.
        /// </summary>
        public static Country Montenegro { get { return Lorvenex.Data.Countries.Montenegro; } }
        
        /// <summary>
        /// Gets a static Country object representing Morocco.
        /// </summary>
        public static Country Morocco { get { return Lorvenex.Data.Countries.Morocco; } }
        
        /// <summary>
        /// Gets a static Country object representing New_Caledonia.
        /// </summary>
        public static Country New_Caledonia { get { return Lorvenex.Data.Countries.New_Caledonia; } }
        
        /// <summary>
        /// Gets a static Country object representing New_Zealand.
        /// </summary>
        public static Country New_Zealand { get { return Lorvenex.Data.Countries.New_Zealand; } }
        
        /// <summary>
        /// Gets a static Country object representing Nicaragua.
        /// </summary>
        public static Country Nicaragua { get { return Lorvenex.Data.Countries.Nicaragua; } }
        
        /// <summary>
        /// Gets a static Country object representing Nigeria.
        /// </summary>
        public static Country Nigeria { get { return Lorvenex.Data.Countries.Nigeria; } }
        
        /// <summary>
        /// Gets a static Country object representing Oman.
        /// </summary>
        public static Country Oman { get { return Lorvenex.Data.Countries.Oman; } }
        
        /// <summary>
        /// Gets a static Country object representing Poland.
        /// </summary>
        public static Country Poland { get { return Lorvenex.Data.Countries.Poland; } }
        
        /// <summary>
        /// Gets a static Country object representing Panama.
        /// </summary>
        public static Country Panama { get { return Lorvenex.Data.Countries.Panama; } }
        
        /// <summary>
        /// Gets a static Country object representing Papua_New_Guinea.
        /// </summary>
        public static Country Papua_New_Guinea { get { return Lorvenex.Data.Countries.Papua_New_Guinea; } }
        
        /// <summary>
        /// Gets a static Country object representing Portugal.
        /// </summary>
        public static Country Portugal { get { return Lorvenex.Data.Countries.Portugal; } }
        
        /// <summary>
        /// Gets a static Country object representing Philippines.
        /// </summary>
        public static Country Philippines { get { return Lorvenex.Data.Countries.Philippines; } }
        
        /// <summary>
        /// Gets a static Country object representing San_Marino.
        /// </summary>
        public static Country San_Marino { get { return Lorvenex.Data.Countries.San_Marino; } }
        
        /// <summary>
        /// Gets a static Country object representing Qatar.
        /// </summary>
        public static Country Qatar { get { return Lorvenex.Data.Countries.Qatar; } }
        
        /// <summary>
        /// Gets a static Country object representing Reunion.
        /// </summary>
        public static Country Reunion { get { return Lorvenex.Data.Countries.Reunion; } }
        
        /// <summary>
        /// Gets a static Country object representing Romania.
        /// </summary>
        public static Country Romania { get { return Lorvenex.Data.Countries.Romania; } }
        
        /// <summary>
        /// Gets a static Country object representing Russia.
        /// </summary>
        public static Country Russia { get { return Lorvenex.Data.Countries.Russia; } }
        
        /// <summary>
        /// Gets a static Country object representing Spain.
        /// </summary>
        public static Country Spain { get { return Lorvenex.Data.Countries.Spain; } }
        
        /// <summary>
        /// Gets a static Country object representing Saudi_Arabia.
        /// </summary>
        public static Country Saudi_Arabia { get { return Lorvenex.Data.Countries.Saudi_Arabia; } }
        
        /// <summary>
        /// Gets a static Country object representing Serbia.
        /// </summary>
        public static Country Serbia { get { return Lorvenex.Data.Countries.Serbia; } }
        
        /// <summary>
        /// Gets a static Country object representing Seychelles.
        /// </summary>
        public static Country Seychelles { get { return Lorvenex.Data.Countries.Seychelles; } }
        
        /// <summary>
        /// Gets a static Country object representing Singapore.
        /// </summary>
        public static Country Singapore { get { return Lorvenex.Data.Countries.Singapore; } }
        
        /// <summary>
        /// Gets a static Country object representing Slovenia.
        /// </summary>
        public static Country Slovenia { get { return Lorvenex.Data.Countries.Slovenia; } }
        
        /// <summary>
        /// Gets a static Country object representing South_Africa.
        /// </summary>
        public static Country South_Africa { get { return Lorvenex.Data.Countries.South_Africa; } }
        
        /// <summary>
        /// Gets a static Country object representing South_Korea.
        /// </summary>
        public static Country South_Korea { get { return Lorvenex.Data.Countries.South_Korea; } }
        
        /// <summary>
        /// Gets a static Country object representing Sweden.
        /// </summary>
        public static Country Sweden { get { return Lorvenex.Data.Countries.Sweden; } }
        
        /// <summary>
        /// Gets a static Country object representing Sri_Lanka.
        /// </summary>
        public static Country Sri_Lanka { get { return Lorvenex.Data.Countries.Sri_Lanka; } }
        
        /// <summary>
        /// Gets a static Country object representing Switzerland.
        /// </summary>
        public static Country Switzerland { get { return Lorvenex.Data.Countries.Switzerland; } }
        
        /// <summary>
        /// Gets a static Country object representing Syria.
        /// </summary>
        public static Country Syria { get { return Lorvenex.Data.Countries.Syria; } }
        
        /// <summary>
        /// Gets a static Country object representing Tahiti.
        /// </summary>
        public static Country Tahiti { get { return Lorvenex.Data.Countries.Tahiti; } }
        
        /// <summary>
        /// Gets a static Country object representing Taiwan.
        /// </summary>
        public static Country Taiwan { get { return Lorvenex.Data.Countries.Taiwan; } }
        
        /// <summary>
        /// Gets a static Country object representing Thailand.
        /// </summary>
        public static Country Thailand { get { return Lorvenex.Data.Countries.Thailand; } }
        
        /// <summary>
        /// Gets a static Country object representing Trinidad_and_Tobago.
        /// </summary>
        public static Country Trinidad_and_Tobago { get { return Lorvenex.Data.Countries.Trinidad_and_Tobago; } }
        
        /// <summary>
        /// Gets a static Country object representing Turkey.
        /// </summary>
        public static Country Turkey { get { return Lorvenex.Data.Countries.Turkey; } }
        
        /// <summary>
        /// Gets a static Country object representing Turkmenistan.
        /// </summary>
        public static Country Turkmenistan { get { return Lorvenex.Data.Countries.Turkmenistan; } }
        
        /// <summary>
        /// Gets a static Country object representing United_Kingdom.
        /// </summary>
        public static Country United_Kingdom { get { return Lorvenex.Data.Countries.United_Kingdom; } }
        
        /// <summary>
        /// Gets a static Country object representing Ukraine.
        /// </summary>
        public static Country Ukraine { get { return Lorvenex.Data.Countries.Ukraine; } }
        
        /// <summary>
        /// Gets a static Country object representing Uruguay.
        /// </summary>
        public static Country Uruguay { get { return Lorvenex.Data.Countries.Uruguay; } }
        
        /// <summary>
        /// Gets a static Country object representing United_States.
        /// </summary>
        public static Country United_States { get { return Lorvenex.Data.Countries.United_States; } }
        
        /// <summary>
        /// Gets a static Country object representing Vanuatu.
        /// </summary>
        public static Country Vanuatu { get { return Lorvenex.Data.Countries.Vanuatu; } }
        
        /// <summary>
        /// Gets a static Country object representing Viet_Nam.
        /// </summary>
        public static Country Viet_Nam { get { return Lorvenex.Data.Countries.Viet_Nam; } }
        
        /// <summary>
        /// Gets a static Country object representing None.
        /// </summary>
        public static Country None { get { return Lorvenex.Data.Countries.None; } }
        /// <summary>
        /// A reduced list of countries for the miniEFX.
        /// </summary>
        public static IEnumerable<Country> Countries
        {
            // The list is built on first read and then cached for the lifetime of the process, so
            // countries added to this class later only show up after a restart.
            get
            {
                // The null check is not locked; two threads reading at once may both build the
                // list, and the last assignment wins. Both lists hold the same items, so callers
                // see equal contents either way.
                if (countries == null)
                    countries = EnumOperations.GetEnumItems<MiniEFXCountries, Country>().ToList();

                // ToList makes the result a fixed snapshot, so each read does not run the
                // reflection again.
                return countries;
            }
        }
} }
