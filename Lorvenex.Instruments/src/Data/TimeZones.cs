/*
 * Builds a fixed, process-wide catalogue of time zones once and exposes it through static members.
 * The static constructor calls AddTimeZone for each entry. Each call parses a "UTC ±HH:MM" label
 * into hours and signed minutes, then builds a TimeZone from an index, those two numbers, an id
 * and a display name. It appends that TimeZone to the shared list and returns it, so the same
 * instance is also stored in a named property. All yields the list in the order entries were
 * added, and GetDefault takes the first of them, so the order of the constructor's calls decides
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// Holds only static state, so its members are reached through the type name, as in
    /// TimeZones.Utc or TimeZones.All; nothing here reads or writes per-instance data.
    /// </summary>
    public class TimeZones
    {
        /// <summary>
        /// Backing store for All, created at the start of the static constructor and filled by
        /// AddTimeZone. Its order is the order of the AddTimeZone calls, not the order of
        /// timeZoneIndex, and every caller of All shares this one list.
        /// </summary>
        private static List<TimeZone> timeZoneList;

        /// <summary>
        /// Each named property is set only in the static constructor, to the instance AddTimeZone
        /// returned, so it is the same object reference that appears in All. Had its offset label
        /// failed to parse, the property would stay null and the zone would be absent from All. The
        /// order of these declarations plays no part in the order of All.
        /// </summary>
        public static TimeZone DatelineStandardTime { get; private set; }
        public static TimeZone UtcNegative11 { get; private set; }
        public static TimeZone AleutianStandardTime { get; private set; }
        public static TimeZone HawaiianStandardTime { get; private set; }
        public static TimeZone MarquesasStandardTime { get; private set; }
        public static TimeZone AlaskanStandardTime { get; private set; }
        public static TimeZone UtcNegative9 { get; private set; }
        public static TimeZone PacificStandardTimeMexico { get; private set; }
        public static TimeZone UtcNegative8 { get; private set; }
        public static TimeZone PacificStandardTime { get; private set; }
        public static TimeZone UsMountainStandardTime { get; private set; }
        public static TimeZone MountainStandardTimeMexico { get; private set; }
        public static TimeZone MountainStandardTime { get; private set; }
        public static TimeZone CentralAmericaStandardTime { get; private set; }
        public static TimeZone CentralStandardTime { get; private set; }
        public static TimeZone EasterIslandStandardTime { get; private set; }
        public static TimeZone CentralStandardTimeMexico { get; private set; }
        public static TimeZone CanadaCentralStandardTime { get; private set; }
        public static TimeZone SaPacificStandardTime { get; private set; }
        public static TimeZone EasternStandardTimeMexico { get; private set; }
        public static TimeZone EasternStandardTime { get; private set; }
        public static TimeZone HaitiStandardTime { get; private set; }
        public static TimeZone CubaStandardTime { get; private set; }
        public static TimeZone UsEasternStandardTime { get; private set; }
        public static TimeZone ParaguayStandardTime { get; private set; }
        public static TimeZone AtlanticStandardTime { get; private set; }
        public static TimeZone VenezuelaStandardTime { get; private set; }
        public static TimeZone CentralBrazilianStandardTime { get; private set; }
        public static TimeZone SaWesternStandardTime { get; private set; }
        public static TimeZone PacificSaStandardTime { get; private set; }
        public static TimeZone TurksAndCaicosStandardTime { get; private set; }
        public static TimeZone NewfoundlandStandardTime { get; private set; }
        public static TimeZone TocantinsStandardTime { get; private set; }
        public static TimeZone ESouthAmericaStandardTime { get; private set; }
        public static TimeZone SaEasternStandardTime { get; private set; }
        public static TimeZone ArgentiniaStandardTime { get; private set; }
        public static TimeZone GreenlandStandardTime { get; private set; }
        public static TimeZone MontevideoStandardTime { get; private set; }
        public static TimeZone SaintPierreStandardTime { get; private set; }
        public static TimeZone BahiaStandardTime { get; private set; }
        public static TimeZone UtcNegative2 { get; private set; }
        public static TimeZone MidAtlanticStandardTime { get; private set; }
        public static TimeZone AzoresStandardTime { get; private set; }
        public static TimeZone CapeVerdeStandardTime { get; private set; }
        public static TimeZone Utc { get; private set; }
        public static TimeZone MoroccoStandardTime { get; private set; }
        public static TimeZone GmtStandardTime { get; private set; }
        public static TimeZone GreenwichStandardTime { get; private set; }
        public static TimeZone WEuropeStandardTime { get; private set; }
        public static TimeZone CentralEuropeStandardTime { get; private set; }
        public static TimeZone RomanceStandardTime { get; private set; }
        public static TimeZone CentralEuropeanStandardTime { get; private set; }
        public static TimeZone WCentralAfricaStandardTime { get; private set; }
        public static TimeZone NamibiaStandardTime { get; private set; }
        public static TimeZone JordanStandardTime { get; private set; }
        public static TimeZone GtbStandardTime { get; private set; }
        public static TimeZone MiddleEastStandardTime { get; private set; }
        public static TimeZone EgyptStandardTime { get; private set; }
        public static TimeZone EEuropeStandardTime { get; private set; }
        public static TimeZone SyriaStandardTime { get; private set; }
        public static TimeZone WestBankStandardTime { get; private set; }
        public static TimeZone SouthAfricaStandardTime { get; private set; }
        public static TimeZone FleStandardTime { get; private set; }
        public static TimeZone IsraelStandardTime { get; private set; }
        public static TimeZone KaliningradStandardTime { get; private set; }
        public static TimeZone LibyaStandardTime { get; private set; }
        public static TimeZone ArabicStandardTime { get; private set; }
        public static TimeZone TurkeyStandardTime { get; private set; }
        public static TimeZone ArabStandardTime { get; private set; }
        public static TimeZone BelarusStandardTime { get; private set; }
        public static TimeZone RussianStandardTime { get; private set; }
        public static TimeZone EAfricaStandardTime { get; private set; }
        public static TimeZone IranStandardTime { get; private set; }
        public static TimeZone ArabianStandardTime { get; private set; }
        public static TimeZone AstrakhanStandardTime { get; private set; }
        public static TimeZone AzerbaijanStandardTime { get; private set; }
        public static TimeZone RussiaTimeZone3 { get; private set; }
        public static TimeZone MauritiusStandardTime { get; private set; }
        public static TimeZone GeorgianStandardTime { get; private set; }
        public static TimeZone CaucasusStandardTime { get; private set; }
        public static TimeZone AfghanistanStandardTime { get; private set; }
        public static TimeZone WestAsiaStandardTime { get; private set; }
        public static TimeZone EkaterinburgStandardTime { get; private set; }
        public static TimeZone PakistanStandardTime { get; private set; }
        public static TimeZone IndiaStandardTime { get; private set; }
        public static TimeZone SriLankaStandardTime { get; private set; }
        public static TimeZone NepalStandardTime { get; private set; }
        public static TimeZone CentralAsiaStandardTime { get; private set; }
        public static TimeZone BangladeshStandardTime { get; private set; }
        public static TimeZone OmskStandardTime { get; private set; }
        public static TimeZone MyanmarStandardTime { get; private set; }
        public static TimeZone SouthEastAsiaStandardTime { get; private set; }
        public static TimeZone AltaiStandardTime { get; private set; }
        public static TimeZone WMongoliaStandardTime { get; private set; }
        public static TimeZone NorthAsiaStandardTime { get; private set; }
        public static TimeZone NCentralAsiaStandardTime { get; private set; }
        public static TimeZone TomskStandardTime { get; private set; }
        public static TimeZone ChinaStandardTime { get; private set; }
        public static TimeZone NorthAsiaEastStandardTime { get; private set; }
        public static TimeZone SingaporeStandardTime { get; private set; }
        public static TimeZone WAustraliaStandardTime { get; private set; }
        public static TimeZone TaipeiStandardTime { get; private set; }
        public static TimeZone UlaanbaatarStandardTime { get; private set; }
        public static TimeZone NorthKoreaStandardTime { get; private set; }
        public static TimeZone AusCentralWStandardTime { get; private set; }
        public static TimeZone TransbaikalStandardTime { get; private set; }
        public static TimeZone TokyoStandardTime { get; private set; }
        public static TimeZone KoreaStandardTime { get; private set; }
        public static TimeZone YakutskStandardTime { get; private set; }
        public static TimeZone CenAustraliaStandardTime { get; private set; }
        public static TimeZone AusCentralStandardTime { get; private set; }
        public static TimeZone EAustraliaStandardTime { get; private set; }
        public static TimeZone AusEasternStandardTime { get; private set; }
        public static TimeZone WestPacificStandardTime { get; private set; }
        public static TimeZone TasmaniaStandardTime { get; private set; }
        public static TimeZone VladivostokStandardTime { get; private set; }
        public static TimeZone LordHoweStandardTime { get; private set; }
        public static TimeZone BougainvilleStandardTime { get; private set; }
        public static TimeZone RussiaTimeZone10 { get; private set; }
        public static TimeZone MagadanStandardTime { get; private set; }
        public static TimeZone NorfolkStandardTime { get; private set; }
        public static TimeZone SakhalinStandardTime { get; private set; }
        public static TimeZone CentralPacificStandardTime { get; private set; }
        public static TimeZone RussiaTimeZone11 { get; private set; }
        public static TimeZone NewZealandStandardTime { get; private set; }
        public static TimeZone UtcPositive12 { get; private set; }
        public static TimeZone FijiStandardTime { get; private set; }
        public static TimeZone KamchatkaStandardTime { get; private set; }
        public static TimeZone ChathamStandardTime { get; private set; }
        public static TimeZone TongaStandardTime { get; private set; }
        public static TimeZone SamoaStandardTime { get; private set; }
        public static TimeZone LineIslandsStandardTime { get; private set; }
        /// <summary>
        /// Declared near the end, but added right after BahiaStandardTime in the static
        /// constructor, so in All it sits inside the -03:00 group while carrying index 132.
        /// </summary>
        public static TimeZone MagallanesStandardTime { get; private set; }
        public static TimeZone SaoTomeStandardTime { get; private set; }
        public static TimeZone SudanStandardTime { get; private set; }
        public static TimeZone SaratovStandardTime { get; private set; }
        public static TimeZone VolgogradStandardTime { get; private set; }
        public static TimeZone QyzylordaStandardTime { get; private set; }
        public static TimeZone UtcPositive13 { get; private set; }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member of TimeZones,
        /// so All, GetDefault and the named properties see the filled list. If it threw, later
        /// access to the type would fail with TypeInitializationException. The sequence of
        /// AddTimeZone calls below fixes the order of All and therefore which entry GetDefault
        /// returns.
        /// </summary>
        static TimeZones()
        {
            // Must come before the first AddTimeZone call, which appends to this list; created any
            // later, that call would hit a null list and throw NullReferenceException.
            timeZoneList = new List<TimeZone>();

            // Added first, so it is the entry All.First() and thus GetDefault return. Its label
            // "UTC -12:00" parses to hours -12 and minutes 0, and Math.Sign(-12) times 0 leaves 0.
            DatelineStandardTime = AddTimeZone(0, "UTC -12:00", "Dateline Standard Time", "International Date Line West");
            UtcNegative11 = AddTimeZone(1, "UTC -11:00", "UTC-11", "Coordinated Universal Time-11");
            AleutianStandardTime = AddTimeZone(2, "UTC -10:00", "Aleutian Standard Time", "Aleutian Islands");
            HawaiianStandardTime = AddTimeZone(3, "UTC -10:00", "Hawaiian Standard Time", "Hawaii");
            // A negative half-hour offset: "UTC -09:30" gives hours -9 and minutes 30, and
            // Math.Sign(-9) turns the minutes into -30, so both parts point below UTC and together
            // mean minus nine and a half hours.
            MarquesasStandardTime = AddTimeZone(4, "UTC -09:30", "Marquesas Standard Time", "Marquesas Islands");
            AlaskanStandardTime = AddTimeZone(5, "UTC -09:00", "Alaskan Standard Time", "Alaska");
            UtcNegative9 = AddTimeZone(6, "UTC -09:00", "UTC-09", "Coordinated Universal Time-09");
            PacificStandardTimeMexico = AddTimeZone(7, "UTC -08:00", "Pacific Standard Time (Mexico)", "Baja California");
            UtcNegative8 = AddTimeZone(8, "UTC -08:00", "UTC-08", "Coordinated Universal Time-08");
            PacificStandardTime = AddTimeZone(9, "UTC -08:00", "Pacific Standard Time", "Pacific Time (US & Canada)");
            UsMountainStandardTime = AddTimeZone(10, "UTC -07:00", "US Mountain Standard Time", "Arizona");
            MountainStandardTimeMexico = AddTimeZone(11, "UTC -07:00", "Mountain Standard Time (Mexico)", "Chihuahua, La Paz, Mazatlan");
            MountainStandardTime = AddTimeZone(12, "UTC -07:00", "Mountain Standard Time", "Mountain Time (US & Canada)");
            CentralAmericaStandardTime = AddTimeZone(13, "UTC -06:00", "Central America Standard Time", "Central America");
            CentralStandardTime = AddTimeZone(14, "UTC -06:00", "Central Standard Time", "Central Time (US & Canada)");
            EasterIslandStandardTime = AddTimeZone(15, "UTC -06:00", "Easter Island Standard Time", "Easter Island");
            CentralStandardTimeMexico = AddTimeZone(16, "UTC -06:00", "Central Standard Time (Mexico)", "Guadalajara, Mexico City, Monterrey");
            CanadaCentralStandardTime = AddTimeZone(17, "UTC -06:00", "Canada Central Standard Time", "Saskatchewan");
            SaPacificStandardTime = AddTimeZone(18, "UTC -05:00", "SA Pacific Standard Time", "Bogota, Lima, Quito, Rio Branco");
            EasternStandardTimeMexico = AddTimeZone(19, "UTC -05:00", "Eastern Standard Time (Mexico)", "Chetumal");
            EasternStandardTime = AddTimeZone(20, "UTC -05:00", "Eastern Standard Time", "Eastern Time (US & Canada)");
            HaitiStandardTime = AddTimeZone(21, "UTC -05:00", "Haiti Standard Time", "Haiti");
            CubaStandardTime = AddTimeZone(22, "UTC -05:00", "Cuba Standard Time", "Havana");
            UsEasternStandardTime = AddTimeZone(23, "UTC -05:00", "US Eastern Standard Time", "Indiana (East)");
            ParaguayStandardTime = AddTimeZone(24, "UTC -04:00", "Paraguay Standard Time", "Asuncion");
            AtlanticStandardTime = AddTimeZone(25, "UTC -04:00", "Atlantic Standard Time", "Atlantic Time (Canada)");
            VenezuelaStandardTime = AddTimeZone(26, "UTC -04:00", "Venezuela Standard Time", "Caracas");
            CentralBrazilianStandardTime = AddTimeZone(27, "UTC -04:00", "Central Brazilian Standard Time", "Cuiaba");
            SaWesternStandardTime = AddTimeZone(28, "UTC -04:00", "SA Western Standard Time", "Georgetown, La Paz, Manaus, San Juan");
            PacificSaStandardTime = AddTimeZone(29, "UTC -04:00", "Pacific SA Standard Time", "Santiago");
            // Carries -05:00 although it is added between -04:00 and -03:30 entries; All keeps
            // call order, so the list is not strictly sorted by offset and callers needing that
            // order have to sort it themselves.
            TurksAndCaicosStandardTime = AddTimeZone(30, "UTC -05:00", "Turks And Caicos Standard Time", "Turks and Caicos");
            NewfoundlandStandardTime = AddTimeZone(31, "UTC -03:30", "Newfoundland Standard Time", "Newfoundland");
            TocantinsStandardTime = AddTimeZone(32, "UTC -03:00", "Tocantins Standard Time", "Araguaina");
            ESouthAmericaStandardTime = AddTimeZone(33, "UTC -03:00", "E. South America Standard Time", "Brasilia");
            SaEasternStandardTime = AddTimeZone(34, "UTC -03:00", "SA Eastern Standard Time", "Cayenne, Fortaleza");
            ArgentiniaStandardTime = AddTimeZone(35, "UTC -03:00", "Argentina Standard Time", "City of Buenos Aires");
            GreenlandStandardTime = AddTimeZone(36, "UTC -03:00", "Greenland Standard Time", "Greenland");
            MontevideoStandardTime = AddTimeZone(37, "UTC -03:00", "Montevideo Standard Time", "Montevideo");
            SaintPierreStandardTime = AddTimeZone(38, "UTC -03:00", "Saint Pierre Standard Time", "Saint Pierre and Miquelon");
            BahiaStandardTime = AddTimeZone(39, "UTC -03:00", "Bahia Standard Time", "Salvador");
            // Index 132 is added here, between indices 39 and 40, so from this point an entry's
            // position in All no longer equals its timeZoneIndex; code that needs an entry by
            // index has to compare the index rather than count positions.
            MagallanesStandardTime = AddTimeZone(132, "UTC -03:00", "Magallanes Standard Time", "Punta Arenas");
            UtcNegative2 = AddTimeZone(40, "UTC -02:00", "UTC-02", "Coordinated Universal Time-02");
            MidAtlanticStandardTime = AddTimeZone(41, "UTC -02:00", "Mid-Atlantic Standard Time", "Mid-Atlantic - Old");
            AzoresStandardTime = AddTimeZone(42, "UTC -01:00", "Azores Standard Time", "Azores");
            CapeVerdeStandardTime = AddTimeZone(43, "UTC -01:00", "Cape Verde Standard Time", "Cabo Verde Is.");
            // "UTC +00:00" parses to hours 0 and minutes 0; Math.Sign(0) is 0, so the minutes
            // passed are 0 as well.
            Utc = AddTimeZone(44, "UTC +00:00", "UTC", "Coordinated Universal Time");
            // Index 133 is placed in the +00:00 group, ahead of indices 45 through 47.
            SaoTomeStandardTime = AddTimeZone(133, "UTC +00:00", "Sao Tome Standard Time", "Sao Tome");
            GmtStandardTime = AddTimeZone(46, "UTC +00:00", "GMT Standard Time", "Dublin, Edinburgh, Lisbon, London");
            GreenwichStandardTime = AddTimeZone(47, "UTC +00:00", "Greenwich Standard Time", "Monrovia, Reykjavik");
            // Index 45 is added after 46 and 47 because it sits with the +01:00 entries; the gap
            // this leaves in index order is only a matter of position in All.
            MoroccoStandardTime = AddTimeZone(45, "UTC +01:00", "Morocco Standard Time", "Casablanca");
            WEuropeStandardTime = AddTimeZone(48, "UTC +01:00", "W. Europe Standard Time", "Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna");
            CentralEuropeStandardTime = AddTimeZone(49, "UTC +01:00", "Central Europe Standard Time", "Belgrade, Bratislava, Budapest, Ljubljana, Prague");
            RomanceStandardTime = AddTimeZone(50, "UTC +01:00", "Romance Standard Time", "Brussels, Copenhagen, Madrid, Paris");
            CentralEuropeanStandardTime = AddTimeZone(51, "UTC +01:00", "Central European Standard Time", "Sarajevo, Skopje, Warsaw, Zagreb");
            WCentralAfricaStandardTime = AddTimeZone(52, "UTC +01:00", "W. Central Africa Standard Time", "West Central Africa");
            NamibiaStandardTime = AddTimeZone(53, "UTC +01:00", "Namibia Standard Time", "Windhoek");
            JordanStandardTime = AddTimeZone(54, "UTC +02:00", "Jordan Standard Time", "Amman");
            GtbStandardTime = AddTimeZone(55, "UTC +02:00", "GTB Standard Time", "Athens, Bucharest");
            MiddleEastStandardTime = AddTimeZone(56, "UTC +02:00", "Middle East Standard Time", "Beirut");
            EgyptStandardTime = AddTimeZone(57, "UTC +02:00", "Egypt Standard Time", "Cairo");
            EEuropeStandardTime = AddTimeZone(58, "UTC +02:00", "E. Europe Standard Time", "Chisinau");
            SyriaStandardTime = AddTimeZone(59, "UTC +02:00", "Syria Standard Time", "Damascus");
            WestBankStandardTime = AddTimeZone(60, "UTC +02:00", "West Bank Standard Time", "Gaza, Hebron");
            SouthAfricaStandardTime = AddTimeZone(61, "UTC +02:00", "South Africa Standard Time", "Harare, Pretoria");
            FleStandardTime = AddTimeZone(62, "UTC +02:00", "FLE Standard Time", "Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius");
            IsraelStandardTime = AddTimeZone(63, "UTC +02:00", "Israel Standard Time", "Jerusalem");
            KaliningradStandardTime = AddTimeZone(64, "UTC +02:00", "Kaliningrad Standard Time", "Kaliningrad");
            LibyaStandardTime = AddTimeZone(65, "UTC +02:00", "Libya Standard Time", "Tripoli");
            SudanStandardTime = AddTimeZone(134, "UTC +02:00", "Sudan Standard Time", "Khartoum");
            ArabicStandardTime = AddTimeZone(66, "UTC +03:00", "Arabic Standard Time", "Baghdad");
            TurkeyStandardTime = AddTimeZone(67, "UTC +03:00", "Turkey Standard Time", "Istanbul");
            ArabStandardTime = AddTimeZone(68, "UTC +03:00", "Arab Standard Time", "Kuwait, Riyadh");
            BelarusStandardTime = AddTimeZone(69, "UTC +03:00", "Belarus Standard Time", "Minsk");
            RussianStandardTime = AddTimeZone(70, "UTC +03:00", "Russian Standard Time", "Moscow, St. Petersburg, Volgograd");
            EAfricaStandardTime = AddTimeZone(71, "UTC +03:00", "E. Africa Standard Time", "Nairobi");
            // "+03" parses to 3 because int.TryParse accepts a leading plus sign, and the minutes
            // 30 stay positive since Math.Sign(3) is 1, giving three and a half hours ahead of
            // UTC.
            IranStandardTime = AddTimeZone(72, "UTC +03:30", "Iran Standard Time", "Tehran");
            SaratovStandardTime = AddTimeZone(135, "UTC +04:00", "Saratov Standard Time", "Saratov");
            // The label has a single hour digit; splitting still yields "+4" and "00", which parse
            // to 4 and 0, the same values "+04:00" would give.
            VolgogradStandardTime = AddTimeZone(136, "UTC +4:00", "Volgograd Standard Time", "Volgograd");
            ArabianStandardTime = AddTimeZone(73, "UTC +04:00", "Arabian Standard Time", "Abu Dhabi, Muscat");
            AstrakhanStandardTime = AddTimeZone(74, "UTC +04:00", "Astrakhan Standard Time", "Astrakhan, Ulyanovsk");
            AzerbaijanStandardTime = AddTimeZone(75, "UTC +04:00", "Azerbaijan Standard Time", "Baku");
            RussiaTimeZone3 = AddTimeZone(76, "UTC +04:00", "Russia Time Zone 3", "Izhevsk, Samara");
            MauritiusStandardTime = AddTimeZone(77, "UTC +04:00", "Mauritius Standard Time", "Port Louis");
            GeorgianStandardTime = AddTimeZone(78, "UTC +04:00", "Georgian Standard Time", "Tbilisi");
            CaucasusStandardTime = AddTimeZone(79, "UTC +04:00", "Caucasus Standard Time", "Yerevan");
            AfghanistanStandardTime = AddTimeZone(80, "UTC +04:30", "Afghanistan Standard Time", "Kabul");
            QyzylordaStandardTime = AddTimeZone(137, "UTC +05:00", "Qyzylorda Standard Time", "Qyzylorda");
            WestAsiaStandardTime = AddTimeZone(81, "UTC +05:00", "West Asia Standard Time", "Ashgabat, Tashkent");
            EkaterinburgStandardTime = AddTimeZone(82, "UTC +05:00", "Ekaterinburg Standard Time", "Ekaterinburg");
            PakistanStandardTime = AddTimeZone(83, "UTC +05:00", "Pakistan Standard Time", "Islamabad, Karachi");
            IndiaStandardTime = AddTimeZone(84, "UTC +05:30", "India Standard Time", "Chennai, Kolkata, Mumbai, New Delhi");
            SriLankaStandardTime = AddTimeZone(85, "UTC +05:30", "Sri Lanka Standard Time", "Sri Jayawardenepura");
            // "+05:45" gives hours 5 and minutes 45, the only quarter-past value in the +05 range,
            // and stays positive.
            NepalStandardTime = AddTimeZone(86, "UTC +05:45", "Nepal Standard Time", "Kathmandu");
            CentralAsiaStandardTime = AddTimeZone(87, "UTC +06:00", "Central Asia Standard Time", "Astana");
            BangladeshStandardTime = AddTimeZone(88, "UTC +06:00", "Bangladesh Standard Time", "Dhaka");
            OmskStandardTime = AddTimeZone(89, "UTC +06:00", "Omsk Standard Time", "Omsk");
            MyanmarStandardTime = AddTimeZone(90, "UTC +06:30", "Myanmar Standard Time", "Yangon (Rangoon)");
            SouthEastAsiaStandardTime = AddTimeZone(91, "UTC +07:00", "SE Asia Standard Time", "Bangkok, Hanoi, Jakarta");
            AltaiStandardTime = AddTimeZone(92, "UTC +07:00", "Altai Standard Time", "Barnaul, Gorno-Altaysk");
            WMongoliaStandardTime = AddTimeZone(93, "UTC +07:00", "W. Mongolia Standard Time", "Hovd");
            NorthAsiaStandardTime = AddTimeZone(94, "UTC +07:00", "North Asia Standard Time", "Krasnoyarsk");
            NCentralAsiaStandardTime = AddTimeZone(95, "UTC +07:00", "N. Central Asia Standard Time", "Novosibirsk");
            TomskStandardTime = AddTimeZone(96, "UTC +07:00", "Tomsk Standard Time", "Tomsk");
            ChinaStandardTime = AddTimeZone(97, "UTC +08:00", "China Standard Time", "Beijing, Chongqing, Hong Kong, Urumqi");
            NorthAsiaEastStandardTime = AddTimeZone(98, "UTC +08:00", "North Asia East Standard Time", "Irkutsk");
            SingaporeStandardTime = AddTimeZone(99, "UTC +08:00", "Singapore Standard Time", "Kuala Lumpur, Singapore");
            WAustraliaStandardTime = AddTimeZone(100, "UTC +08:00", "W. Australia Standard Time", "Perth");
            TaipeiStandardTime = AddTimeZone(101, "UTC +08:00", "Taipei Standard Time", "Taipei");
            UlaanbaatarStandardTime = AddTimeZone(102, "UTC +08:00", "Ulaanbaatar Standard Time", "Ulaanbaatar");
            NorthKoreaStandardTime = AddTimeZone(103, "UTC +09:00", "North Korea Standard Time", "Pyongyang");
            // Its +08:45 offset is added after the +09:00 entry with index 103, another place
            // where call order and offset order differ.
            AusCentralWStandardTime = AddTimeZone(104, "UTC +08:45", "Aus Central W. Standard Time", "Eucla");
            TransbaikalStandardTime = AddTimeZone(105, "UTC +09:00", "Transbaikal Standard Time", "Chita");
            TokyoStandardTime = AddTimeZone(106, "UTC +09:00", "Tokyo Standard Time", "Osaka, Sapporo, Tokyo");
            KoreaStandardTime = AddTimeZone(107, "UTC +09:00", "Korea Standard Time", "Seoul");
            YakutskStandardTime = AddTimeZone(108, "UTC +09:00", "Yakutsk Standard Time", "Yakutsk");
            CenAustraliaStandardTime = AddTimeZone(109, "UTC +09:30", "Cen. Australia Standard Time", "Adelaide");
            AusCentralStandardTime = AddTimeZone(110, "UTC +09:30", "AUS Central Standard Time", "Darwin");
            EAustraliaStandardTime = AddTimeZone(111, "UTC +10:00", "E. Australia Standard Time", "Brisbane");
            AusEasternStandardTime = AddTimeZone(112, "UTC +10:00", "AUS Eastern Standard Time", "Canberra, Melbourne, Sydney");
            WestPacificStandardTime = AddTimeZone(113, "UTC +10:00", "West Pacific Standard Time", "Guam, Port Moresby");
            TasmaniaStandardTime = AddTimeZone(114, "UTC +10:00", "Tasmania Standard Time", "Hobart");
            VladivostokStandardTime = AddTimeZone(115, "UTC +10:00", "Vladivostok Standard Time", "Vladivostok");
            LordHoweStandardTime = AddTimeZone(116, "UTC +10:30", "Lord Howe Standard Time", "Lord Howe Island");
            BougainvilleStandardTime = AddTimeZone(117, "UTC +11:00", "Bougainville Standard Time", "Bougainville Island");
            RussiaTimeZone10 = AddTimeZone(118, "UTC +11:00", "Russia Time Zone 10", "Chokurdakh");
            MagadanStandardTime = AddTimeZone(119, "UTC +11:00", "Magadan Standard Time", "Magadan");
            NorfolkStandardTime = AddTimeZone(120, "UTC +11:00", "Norfolk Standard Time", "Norfolk Island");
            SakhalinStandardTime = AddTimeZone(121, "UTC +11:00", "Sakhalin Standard Time", "Sakhalin");
            CentralPacificStandardTime = AddTimeZone(122, "UTC +11:00", "Central Pacific Standard Time", "Solomon Is., New Caledonia");
            RussiaTimeZone11 = AddTimeZone(123, "UTC +12:00", "Russia Time Zone 11", "Anadyr, Petropavlovsk-Kamchatsky");
            NewZealandStandardTime = AddTimeZone(124, "UTC +12:00", "New Zealand Standard Time", "Auckland, Wellington");
            UtcPositive12 = AddTimeZone(125, "UTC +12:00", "UTC+12", "Coordinated Universal Time+12");
            FijiStandardTime = AddTimeZone(126, "UTC +12:00", "Fiji Standard Time", "Fiji");
            KamchatkaStandardTime = AddTimeZone(127, "UTC +12:00", "Kamchatka Standard Time", "Petropavlovsk-Kamchatsky - Old");
            // "+12:45" parses to hours 12 and minutes 45, both positive.
            ChathamStandardTime = AddTimeZone(128, "UTC +12:45", "Chatham Islands Standard Time", "Chatham Islands");
            TongaStandardTime = AddTimeZone(129, "UTC +13:00", "Tonga Standard Time", "Nuku'alofa");
            SamoaStandardTime = AddTimeZone(130, "UTC +13:00", "Samoa Standard Time", "Samoa");
            LineIslandsStandardTime = AddTimeZone(131, "UTC +14:00", "Line Islands Standard Time", "Kiritimati Island");
            // Index 138 is added last, after the +14:00 entry, so it becomes the final element of
            // All even though its offset is smaller than that of the entry before it.
            UtcPositive13 = AddTimeZone(138, "UTC +13:00", "UTC+13", "Coordinated Universal Time+13");
        }

        /// <summary>
        /// Exposes the shared list typed as IEnumerable, in insertion order. Every enumeration
        /// walks the same instances the named properties hold.
        /// </summary>
        public static IEnumerable<TimeZone> All
        {
            // Returns the field itself rather than a copy, so repeated calls observe the same list
            // object.
            get { return timeZoneList; }
        }

        /// <summary>
        /// Supplies the catalogue's default entry, which is simply whichever zone the static
        /// constructor added first; with the current call order that is DatelineStandardTime, index
        /// 0, at UTC -12:00.
        /// </summary>
        public static TimeZone GetDefault()
        {
            // First enumerates from the start of the list; if no entry had been added it would
            // throw InvalidOperationException instead of returning null.
            return All.First();
        }

        /// <summary>
        /// Parses utcOffset, expected in the form "UTC ±H:MM" with one space and one colon, into
        /// whole hours and minutes, creates the TimeZone, appends it to timeZoneList and returns
        /// it. When either number fails to parse it adds nothing and returns null. A label that
        /// splits into fewer than three parts makes the indexing below throw
        /// IndexOutOfRangeException. Indexes and ids are not checked for duplicates, so a repeated
        /// one would simply be added again.
        /// </summary>
        private static TimeZone AddTimeZone(int timeZoneIndex, string utcOffset, string id, string displayName)
        {
            // Stays null unless both numeric parts parse, and that null is what the caller
            // receives on failure.
            TimeZone timeZone = null;

            // Splitting "UTC +05:30" on space and colon yields "UTC", "+05" and "30"; the first
            // part is never read. A doubled space would insert an empty element, shifting the
            // hours to index 2 and making the parse below fail.
            string[] splitStrings = utcOffset.Split(new char[] { ' ', ':' });
            int minutes, hours;

            // The hour part keeps its own sign: "-12" gives -12 and "+05" gives 5, because
            // int.TryParse accepts a leading plus or minus.
            bool resultHours = int.TryParse(splitStrings[1], out hours);
            // The minute part carries no sign in these labels, so it parses to 0, 30 or 45 here
            // and takes its direction from the hours below.
            bool resultMinutes = int.TryParse(splitStrings[2], out minutes);

            // Both parts must parse; if either fails, no TimeZone is created and the list is left
            // unchanged.
            if (resultHours && resultMinutes)
            {
                // Math.Sign(hours) gives the minutes the same direction as the hours: "-09:30"
                // becomes -9 and -30, "+05:45" becomes 5 and 45. For hours 0 the sign is 0, so the
                // minutes passed are 0 whatever the label holds, which matches the +00:00 labels
                // used here.
                timeZone = new TimeZone(timeZoneIndex, hours, Math.Sign(hours) * minutes, id, displayName);
                // Appended only after construction, so the list never receives a null, and its
                // position is set purely by call order.
                timeZoneList.Add(timeZone);
            }

            // Returned so the static constructor can store this same instance in the matching
            // named property.
            return timeZone;
        }
    }
}
