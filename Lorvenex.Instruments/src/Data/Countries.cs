namespace Lorvenex.Data
{
	/// <summary>
	/// A fixed set of Country values, each created once in the static constructor. Code that uses
	/// them can therefore compare by reference within one process.
	/// </summary>
	public sealed class Countries
	{
		/// <summary>
		/// Gets the albania.
		/// </summary>
		/// <value>The albania.</value>
		public static Country Albania { get; private set; }

		/// <summary>
		/// Gets the algeria.
		/// </summary>
		/// <value>The algeria.</value>
		public static Country Algeria { get; private set; }

		/// <summary>
		/// Gets the andorra.
		/// </summary>
		/// <value>The andorra.</value>
		public static Country Andorra { get; private set; }

		/// <summary>
		/// Gets the angola.
		/// </summary>
		/// <value>The angola.</value>
		public static Country Angola { get; private set; }

		/// <summary>
		/// Gets the argentinia.
		/// </summary>
		/// <value>The argentinia.</value>
		public static Country Argentinia { get; private set; }

		/// <summary>
		/// Gets the armenia.
		/// </summary>
		/// <value>The armenia.</value>
		public static Country Armenia { get; private set; }

		/// <summary>
		/// Gets the australia.
		/// </summary>
		/// <value>The australia.</value>
		public static Country Australia { get; private set; }

		/// <summary>
		/// Gets the austria.
		/// </summary>
		/// <value>The austria.</value>
		public static Country Austria { get; private set; }

		/// <summary>
		/// Gets the azerbaijan.
		/// </summary>
		/// <value>The azerbaijan.</value>
		public static Country Azerbaijan { get; private set; }

		/// <summary>
		/// Gets the bahrain.
		/// </summary>
		/// <value>The bahrain.</value>
		public static Country Bahrain { get; private set; }

		/// <summary>
		/// Gets the belarus.
		/// </summary>
		/// <value>The belarus.</value>
		public static Country Belarus { get; private set; }

		/// <summary>
		/// Gets the belgium.
		/// </summary>
		/// <value>The belgium.</value>
		public static Country Belgium { get; private set; }

		/// <summary>
		/// Gets the belize.
		/// </summary>
		/// <value>The belize.</value>
		public static Country Belize { get; private set; }

		/// <summary>
		/// Gets the bolivia.
		/// </summary>
		/// <value>The bolivia.</value>
		public static Country Bolivia { get; private set; }

		/// <summary>
		/// Gets the bosnia and herzegovina.
		/// </summary>
		/// <value>The bosnia and herzegovina.</value>
		public static Country Bosnia_and_Herzegovina { get; private set; }

		/// <summary>
		/// Gets the brasil.
		/// </summary>
		/// <value>The brasil.</value>
		public static Country Brasil { get; private set; }

		/// <summary>
		/// Gets the brunei darussalam.
		/// </summary>
		/// <value>The brunei darussalam.</value>
		public static Country Brunei_Darussalam { get; private set; }

		/// <summary>
		/// Gets the bulgaria.
		/// </summary>
		/// <value>The bulgaria.</value>
		public static Country Bulgaria { get; private set; }

		/// <summary>
		/// Gets the canada.
		/// </summary>
		/// <value>The canada.</value>
		public static Country Canada { get; private set; }

		/// <summary>
		/// Gets the chad.
		/// </summary>
		/// <value>The chad.</value>
		public static Country Chad { get; private set; }

		/// <summary>
		/// Gets the chile.
		/// </summary>
		/// <value>The chile.</value>
		public static Country Chile { get; private set; }

		/// <summary>
		/// Gets the china.
		/// </summary>
		/// <value>The china.</value>
		public static Country China { get; private set; }

		/// <summary>
		/// Gets the colombia.
		/// </summary>
		/// <value>The colombia.</value>
		public static Country Colombia { get; private set; }

		/// <summary>
		/// Gets the costa rica.
		/// </summary>
		/// <value>The costa rica.</value>
		public static Country Costa_Rica { get; private set; }

		/// <summary>
		/// Gets the croatia.
		/// </summary>
		/// <value>The croatia.</value>
		public static Country Croatia { get; private set; }

		/// <summary>
		/// Gets the cyprus.
		/// </summary>
		/// <value>The cyprus.</value>
		public static Country Cyprus { get; private set; }

		/// <summary>
		/// Gets the czech republic.
		/// </summary>
		/// <value>The czech republic.</value>
		public static Country Czech_Republic { get; private set; }

		/// <summary>
		/// Gets the denmark.
		/// </summary>
		/// <value>The denmark.</value>
		public static Country Denmark { get; private set; }

		/// <summary>
		/// Gets the dominican republic.
		/// </summary>
		/// <value>The dominican republic.</value>
		public static Country Dominican_Republic { get; private set; }

		/// <summary>
		/// Gets the egypt.
		/// </summary>
		/// <value>The egypt.</value>
		public static Country Egypt { get; private set; }

		/// <summary>
		/// Gets the el salvador.
		/// </summary>
		/// <value>The el salvador.</value>
		public static Country El_Salvador { get; private set; }

		/// <summary>
		/// Gets the estonia.
		/// </summary>
		/// <value>The estonia.</value>
		public static Country Estonia { get; private set; }

		/// <summary>
		/// Gets the ethiopia.
		/// </summary>
		/// <value>The ethiopia.</value>
		public static Country Ethiopia { get; private set; }

		/// <summary>
		/// Gets the finland.
		/// </summary>
		/// <value>The finland.</value>
		public static Country Finland { get; private set; }

		/// <summary>
		/// Gets the fiji.
		/// </summary>
		/// <value>The fiji.</value>
		public static Country Fiji { get; private set; }

		/// <summary>
		/// Gets the france.
		/// </summary>
		/// <value>The france.</value>
		public static Country France { get; private set; }

		/// <summary>
		/// Gets the georgia.
		/// </summary>
		/// <value>The georgia.</value>
		public static Country Georgia { get; private set; }

		/// <summary>
		/// Gets the germany.
		/// </summary>
		/// <value>The germany.</value>
		public static Country Germany { get; private set; }

		/// <summary>
		/// Gets the ghana.
		/// </summary>
		/// <value>The ghana.</value>
		public static Country Ghana { get; private set; }

		/// <summary>
		/// Gets the greece.
		/// </summary>
		/// <value>The greece.</value>
		public static Country Greece { get; private set; }

		/// <summary>
		/// Gets the guatemala.
		/// </summary>
		/// <value>The guatemala.</value>
		public static Country Guatemala { get; private set; }

		/// <summary>
		/// Gets the guernsey.
		/// </summary>
		/// <value>The guernsey.</value>
		public static Country Guernsey { get; private set; }

		/// <summary>
		/// Gets the honduras.
		/// </summary>
		/// <value>The honduras.</value>
		public static Country Honduras { get; private set; }

		/// <summary>
		/// Gets the hong kong.
		/// </summary>
		/// <value>The hong kong.</value>
		public static Country Hong_Kong { get; private set; }

		/// <summary>
		/// Gets the hungary.
		/// </summary>
		/// <value>The hungary.</value>
		public static Country Hungary { get; private set; }

		/// <summary>
		/// Gets the iceland.
		/// </summary>
		/// <value>The iceland.</value>
		public static Country Iceland { get; private set; }

		/// <summary>
		/// Gets the india.
		/// </summary>
		/// <value>The india.</value>
		public static Country India { get; private set; }

		/// <summary>
		/// Gets the indonesia.
		/// </summary>
		/// <value>The indonesia.</value>
		public static Country Indonesia { get; private set; }

		/// <summary>
		/// Gets the iran.
		/// </summary>
		/// <value>The iran.</value>
		public static Country Iran { get; private set; }

		/// <summary>
		/// Gets the ireland.
		/// </summary>
		/// <value>The ireland.</value>
		public static Country Ireland { get; private set; }

		/// <summary>
		/// Gets the israel.
		/// </summary>
		/// <value>The israel.</value>
		public static Country Israel { get; private set; }

		/// <summary>
		/// Gets the italy.
		/// </summary>
		/// <value>The italy.</value>
		public static Country Italy { get; private set; }

		/// <summary>
		/// Gets the japan.
		/// </summary>
		/// <value>The japan.</value>
		public static Country Japan { get; private set; }

		/// <summary>
		/// Gets the jordan.
		/// </summary>
		/// <value>The jordan.</value>
		public static Country Jordan { get; private set; }

		/// <summary>
		/// Gets the kazakhstan.
		/// </summary>
		/// <value>The kazakhstan.</value>
		public static Country Kazakhstan { get; private set; }

		/// <summary>
		/// Gets the north korea.
		/// </summary>
		/// <value>The north korea.</value>
		public static Country North_Korea { get; private set; }

		/// <summary>
		/// Gets the korea republic.
		/// </summary>
		/// <value>The korea republic.</value>
		public static Country Korea_Republic { get; private set; }

		/// <summary>
		/// Gets the kuwait.
		/// </summary>
		/// <value>The kuwait.</value>
		public static Country Kuwait { get; private set; }

		/// <summary>
		/// Gets the liberia.
		/// </summary>
		/// <value>The liberia.</value>
		public static Country Liberia { get; private set; }

		/// <summary>
		/// Gets the libya.
		/// </summary>
		/// <value>The libya.</value>
		public static Country Libya { get; private set; }

		/// <summary>
		/// Gets the liechtenstein.
		/// </summary>
		/// <value>The liechtenstein.</value>
		public static Country Liechtenstein { get; private set; }

		/// <summary>
		/// Gets the lithuania.
		/// </summary>
		/// <value>The lithuania.</value>
		public static Country Lithuania { get; private set; }

		/// <summary>
		/// Gets the latvia.
		/// </summary>
		/// <value>The latvia.</value>
		public static Country Latvia { get; private set; }

		/// <summary>
		/// Gets the lebanon.
		/// </summary>
		/// <value>The lebanon.</value>
		public static Country Lebanon { get; private set; }

		/// <summary>
		/// Gets the luxembourg.
		/// </summary>
		/// <value>The luxembourg.</value>
		public static Country Luxembourg { get; private set; }

		/// <summary>
		/// Gets the macau.
		/// </summary>
		/// <value>The macau.</value>
		public static Country Macau { get; private set; }

		/// <summary>
		/// Gets the malaysia.
		/// </summary>
		/// <value>The malaysia.</value>
		public static Country Malaysia { get; private set; }

		/// <summary>
		/// Gets the malta.
		/// </summary>
		/// <value>The malta.</value>
		public static Country Malta { get; private set; }

		/// <summary>
		/// Gets the macedonia.
		/// </summary>
		/// <value>The macedonia.</value>
		public static Country Macedonia { get; private set; }

		/// <summary>
		/// Gets the mexico.
		/// </summary>
		/// <value>The mexico.</value>
		public static Country Mexico { get; private set; }

		/// <summary>
		/// Gets the moldova.
		/// </summary>
		/// <value>The moldova.</value>
		public static Country Moldova { get; private set; }

		/// <summary>
		/// Gets the monaco.
		/// </summary>
		/// <value>The monaco.</value>
		public static Country Monaco { get; private set; }

		/// <summary>
		/// Gets the montenegro.
		/// </summary>
		/// <value>The montenegro.</value>
		public static Country Montenegro { get; private set; }

		/// <summary>
		/// Gets the morocco.
		/// </summary>
		/// <value>The morocco.</value>
		public static Country Morocco { get; private set; }

		/// <summary>
		/// Gets the netherlands.
		/// </summary>
		/// <value>The netherlands.</value>
		public static Country Netherlands { get; private set; }

		/// <summary>
		/// Gets the new caledonia.
		/// </summary>
		/// <value>The new caledonia.</value>
		public static Country New_Caledonia { get; private set; }

		/// <summary>
		/// Gets the new zealand.
		/// </summary>
		/// <value>The new zealand.</value>
		public static Country New_Zealand { get; private set; }

		/// <summary>
		/// Gets the nicaragua.
		/// </summary>
		/// <value>The nicaragua.</value>
		public static Country Nicaragua { get; private set; }

		/// <summary>
		/// Gets the nigeria.
		/// </summary>
		/// <value>The nigeria.</value>
		public static Country Nigeria { get; private set; }

		/// <summary>
		/// Gets the norway.
		/// </summary>
		/// <value>The norway.</value>
		public static Country Norway { get; private set; }

		/// <summary>
		/// Gets the oman.
		/// </summary>
		/// <value>The oman.</value>
		public static Country Oman { get; private set; }

		/// <summary>
		/// Gets the pakistan.
		/// </summary>
		/// <value>The pakistan.</value>
		public static Country Pakistan { get; private set; }

		/// <summary>
		/// Gets the panama.
		/// </summary>
		/// <value>The panama.</value>
		public static Country Panama { get; private set; }

		/// <summary>
		/// Gets the papua new guinea.
		/// </summary>
		/// <value>The papua new guinea.</value>
		public static Country Papua_New_Guinea { get; private set; }

		/// <summary>
		/// Gets the peru.
		/// </summary>
		/// <value>The peru.</value>
		public static Country Peru { get; private set; }

		/// <summary>
		/// Gets the philippines.
		/// </summary>
		/// <value>The philippines.</value>
		public static Country Philippines { get; private set; }

		/// <summary>
		/// Gets the poland.
		/// </summary>
		/// <value>The poland.</value>
		public static Country Poland { get; private set; }

		/// <summary>
		/// Gets the portugal.
		/// </summary>
		/// <value>The portugal.</value>
		public static Country Portugal { get; private set; }

		/// <summary>
		/// Gets the puerto rico.
		/// </summary>
		/// <value>The puerto rico.</value>
		public static Country Puerto_Rico { get; private set; }

		/// <summary>
		/// Gets the qatar.
		/// </summary>
		/// <value>The qatar.</value>
		public static Country Qatar { get; private set; }

		/// <summary>
		/// Gets the reunion.
		/// </summary>
		/// <value>The reunion.</value>
		public static Country Reunion { get; private set; }

		/// <summary>
		/// Gets the romania.
		/// </summary>
		/// <value>The romania.</value>
		public static Country Romania { get; private set; }

		/// <summary>
		/// Gets the russia.
		/// </summary>
		/// <value>The russia.</value>
		public static Country Russia { get; private set; }

		/// <summary>
		/// Gets the san marino.
		/// </summary>
		/// <value>The san marino.</value>
		public static Country San_Marino { get; private set; }

		/// <summary>
		/// Gets the saudi arabia.
		/// </summary>
		/// <value>The saudi arabia.</value>
		public static Country Saudi_Arabia { get; private set; }

		/// <summary>
		/// Gets the serbia.
		/// </summary>
		/// <value>The serbia.</value>
		public static Country Serbia { get; private set; }

		/// <summary>
		/// Gets the seychelles.
		/// </summary>
		/// <value>The seychelles.</value>
		public static Country Seychelles { get; private set; }

		/// <summary>
		/// Gets the singapore.
		/// </summary>
		/// <value>The singapore.</value>
		public static Country Singapore { get; private set; }

		/// <summary>
		/// Gets the slovak republic.
		/// </summary>
		/// <value>The slovak republic.</value>
		public static Country Slovak_Republic { get; private set; }

		/// <summary>
		/// Gets the slovenia.
		/// </summary>
		/// <value>The slovenia.</value>
		public static Country Slovenia { get; private set; }

		/// <summary>
		/// Gets the south africa.
		/// </summary>
		/// <value>The south africa.</value>
		public static Country South_Africa { get; private set; }

		/// <summary>
		/// Gets the south korea.
		/// </summary>
		/// <value>The south korea.</value>
		public static Country South_Korea { get; private set; }

		/// <summary>
		/// Gets the spain.
		/// </summary>
		/// <value>The spain.</value>
		public static Country Spain { get; private set; }

		/// <summary>
		/// Gets the sri lanka.
		/// </summary>
		/// <value>The sri lanka.</value>
		public static Country Sri_Lanka { get; private set; }

		/// <summary>
		/// Gets the sweden.
		/// </summary>
		/// <value>The sweden.</value>
		public static Country Sweden { get; private set; }

		/// <summary>
		/// Gets the switzerland.
		/// </summary>
		/// <value>The switzerland.</value>
		public static Country Switzerland { get; private set; }

		/// <summary>
		/// Gets the syria.
		/// </summary>
		/// <value>The syria.</value>
		public static Country Syria { get; private set; }

		/// <summary>
		/// Gets the tahiti.
		/// </summary>
		/// <value>The tahiti.</value>
		public static Country Tahiti { get; private set; }

		/// <summary>
		/// Gets the taiwan.
		/// </summary>
		/// <value>The taiwan.</value>
		public static Country Taiwan { get; private set; }

		/// <summary>
		/// Gets the tanzania.
		/// </summary>
		/// <value>The tanzania.</value>
		public static Country Tanzania { get; private set; }

		/// <summary>
		/// Gets the thailand.
		/// </summary>
		/// <value>The thailand.</value>
		public static Country Thailand { get; private set; }

		/// <summary>
		/// Gets the trinidad and tobago.
		/// </summary>
		/// <value>The trinidad and tobago.</value>
		public static Country Trinidad_and_Tobago { get; private set; }

		/// <summary>
		/// Gets the tunisia.
		/// </summary>
		/// <value>The tunisia.</value>
		public static Country Tunisia { get; private set; }

		/// <summary>
		/// Gets the turkey.
		/// </summary>
		/// <value>The turkey.</value>
		public static Country Turkey { get; private set; }

		/// <summary>
		/// Gets the turkmenistan.
		/// </summary>
		/// <value>The turkmenistan.</value>
		public static Country Turkmenistan { get; private set; }

		/// <summary>
		/// Gets the ukraine.
		/// </summary>
		/// <value>The ukraine.</value>
		public static Country Ukraine { get; private set; }

		/// <summary>
		/// Gets the united arab emirates.
		/// </summary>
		/// <value>The united arab emirates.</value>
		public static Country United_Arab_Emirates { get; private set; }

		/// <summary>
		/// Gets the united kingdom.
		/// </summary>
		/// <value>The united kingdom.</value>
		public static Country United_Kingdom { get; private set; }

		/// <summary>
		/// Gets the united states.
		/// </summary>
		/// <value>The united states.</value>
		public static Country United_States { get; private set; }

		/// <summary>
		/// Gets the uruguay.
		/// </summary>
		/// <value>The uruguay.</value>
		public static Country Uruguay { get; private set; }

		/// <summary>
		/// Gets the uzbekistan.
		/// </summary>
		/// <value>The uzbekistan.</value>
		public static Country Uzbekistan { get; private set; }

		/// <summary>
		/// Gets the venezuela.
		/// </summary>
		/// <value>The venezuela.</value>
		public static Country Venezuela { get; private set; }

		/// <summary>
		/// Gets the vatican city.
		/// </summary>
		/// <value>The vatican city.</value>
		public static Country Vatican_City { get; private set; }

		/// <summary>
		/// Gets the vanuatu.
		/// </summary>
		/// <value>The vanuatu.</value>
		public static Country Vanuatu { get; private set; }

		/// <summary>
		/// Gets the viet nam.
		/// </summary>
		/// <value>The viet nam.</value>
		public static Country Viet_Nam { get; private set; }

		/// <summary>
		/// Gets the yemen.
		/// </summary>
		/// <value>The yemen.</value>
		public static Country Yemen { get; private set; }

		/// <summary>
		/// Gets the zimbabwe.
		/// </summary>
		/// <value>The zimbabwe.</value>
		public static Country Zimbabwe { get; private set; }

		/// <summary>
		/// Gets the not configured.
		/// </summary>
		/// <value>The not configured.</value>
		public static Country NotConfigured { get; private set; }
			
		/// <summary>
		/// Gets the none.
		/// </summary>
		/// <value>The none.</value>
		public static Country None { get; private set; }

		/// <summary>
		/// Every property is set here before first use and never changes after, because the setters
		/// are private. The name given to each Country is its display form with spaces; the
		/// property name uses underscores.
		/// </summary>
		static Countries ()
		{
			Albania = new Country ("Albania");
			Algeria = new Country ("Algeria");
			Andorra = new Country ("Andorra");
			Angola = new Country ("Angola");
			// The name is spelled "Argentinia" in both the property and the string; change both
			// together, since the string is the stored value.
			Argentinia = new Country ("Argentinia");
			Armenia = new Country ("Armenia");
			Australia = new Country ("Australia");
			Austria = new Country ("Austria");
			Azerbaijan = new Country ("Azerbaijan");
			Bahrain = new Country ("Bahrain");
			Belarus = new Country ("Belarus");
			Belgium = new Country ("Belgium");
			Belize = new Country ("Belize");
			Bolivia = new Country ("Bolivia");
			Bosnia_and_Herzegovina = new Country ("Bosnia and Herzegovina");
			// The string keeps the spelling "Brasil" to match the property.
			Brasil = new Country ("Brasil");
			Brunei_Darussalam = new Country ("Brunei Darussalam");
			Bulgaria = new Country ("Bulgaria");
			Canada = new Country ("Canada");
			Chad = new Country ("Chad");
			Chile = new Country ("Chile");
			China = new Country ("China");
			Colombia = new Country ("Colombia");
			Costa_Rica = new Country ("Costa Rica");
			Croatia = new Country ("Croatia");
			Cyprus = new Country ("Cyprus");
			Czech_Republic = new Country ("Czech Republic");
			Denmark = new Country ("Denmark");
			Dominican_Republic = new Country ("Dominican Republic");
			Egypt = new Country ("Egypt");
			El_Salvador = new Country ("El Salvador");
			Estonia = new Country ("Estonia");
			Ethiopia = new Country ("Ethiopia");
			Finland = new Country ("Finland");
			Fiji = new Country ("Fiji");
			France = new Country ("France");
			Georgia = new Country ("Georgia");
			Germany = new Country ("Germany");
			Ghana = new Country ("Ghana");
			Greece = new Country ("Greece");
			Guatemala = new Country ("Guatemala");
			Guernsey = new Country ("Guernsey");
			Honduras = new Country ("Honduras");
			Hong_Kong = new Country ("Hong Kong");
			Hungary = new Country ("Hungary");
			Iceland = new Country ("Iceland");
			India = new Country ("India");
			Indonesia = new Country ("Indonesia");
			Iran = new Country ("Iran");
			Ireland = new Country ("Ireland");
			Israel = new Country ("Israel");
			Italy = new Country ("Italy");
			Japan = new Country ("Japan");
			Jordan = new Country ("Jordan");
			Kazakhstan = new Country ("Kazakhstan");
			// Korea_Republic and South_Korea are separate values with different names, so they are
			// never equal.
			North_Korea = new Country ("North Korea");
			Korea_Republic = new Country ("Korea Republic");
			Kuwait = new Country ("Kuwait" );
			Liberia = new Country ("Liberia");
			Libya = new Country ("Libya");
			Liechtenstein = new Country ("Liechtenstein");
			Lithuania = new Country ("Lithuania");
			Latvia = new Country ("Latvia");
			Lebanon = new Country ("Lebanon");
			Luxembourg = new Country ("Luxembourg");
			Macau = new Country ("Macau");
			Malaysia = new Country ("Malaysia");
			Malta = new Country ("Malta");
			Macedonia = new Country ("Macedonia");
			Mexico = new Country ("Mexico");
			Moldova = new Country ("Moldova");
			Monaco = new Country ("Monaco");
			Montenegro = new Country ("Montenegro");
			Morocco = new Country ("Morocco");
			Netherlands = new Country ("Netherlands");
			New_Caledonia = new Country ("New Caledonia");
			New_Zealand = new Country ("New Zealand");
			Nicaragua = new Country ("Nicaragua");
			Nigeria = new Country ("Nigeria");
			Norway = new Country ("Norway");
			Oman = new Country ("Oman");
			Pakistan = new Country ("Pakistan");
			Panama = new Country ("Panama");
			Papua_New_Guinea = new Country ("Papua New Guinea");
			Peru = new Country ("Peru");
			Philippines = new Country ("Philippines");
			Poland = new Country ("Poland");
			Portugal = new Country ("Portugal");
			Puerto_Rico = new Country ("Puerto Rico");
			Qatar = new Country ("Qatar");
			Reunion = new Country ("Reunion");
			Romania = new Country ("Romania");
			Russia = new Country ("Russia");
			San_Marino = new Country ("San Marino");
			Saudi_Arabia = new Country ("Saudi Arabia");
			Serbia = new Country ("Serbia");
			Seychelles = new Country ("Seychelles");
			Singapore = new Country ("Singapore");
			Slovak_Republic = new Country ("Slovak Republic");
			Slovenia = new Country ("Slovenia");
			South_Africa = new Country ("South Africa");
			South_Korea = new Country ("South Korea");
			Spain = new Country ("Spain");
			Sri_Lanka = new Country ("Sri Lanka");
			Sweden = new Country ("Sweden");
			Switzerland = new Country ("Switzerland");
			Syria = new Country ("Syria");
			Tahiti = new Country ("Tahiti");
			Taiwan = new Country ("Taiwan");
			Tanzania = new Country ("Tanzania");
			Thailand = new Country ("Thailand");
			Trinidad_and_Tobago = new Country ("Trinidad and Tobago");
			Tunisia = new Country ("Tunisia");
			Turkey = new Country ("Turkey");
			Turkmenistan = new Country ("Turkmenistan");
			Ukraine = new Country ("Ukraine");
			United_Arab_Emirates = new Country ("United Arab Emirates");
			United_Kingdom = new Country ("United Kingdom");
			United_States = new Country ("United States");
			Uruguay = new Country ("Uruguay");
			Uzbekistan = new Country ("Uzbekistan");
			Venezuela = new Country ("Venezuela");
			Vatican_City = new Country ("Vatican City");
			Vanuatu = new Country ("Vanuatu");
			Viet_Nam = new Country ("Viet Nam");
			Yemen = new Country ("Yemen");
			Zimbabwe = new Country ("Zimbabwe");
			// NotConfigured and None are marker values, not real countries, and they are kept
			// separate from each other.
			NotConfigured = new Country ("NotConfigured");
			// None is built last, like every other entry, in its own instance.
			None = new Country ("None");
		}
	}
}
