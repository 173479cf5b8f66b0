/*
 * Holds fixed values shared across the program: card-number patterns and short labels keyed by
 * CardType, input length limits, money amounts and timer intervals, validation regex strings,
 * user-facing messages, and service endpoint addresses. Every member is static, so each value is
 * set up once, no later than the first read of the class, and then read from anywhere. Endpoint
 * fields are built at that moment by joining a base address, which may come from an environment
 * variable, with private controller and action segments and a numeric suffix. C# runs static field
 * initializers in the order they are written, so each built address needs the fields it uses to
 * appear above it.
 */
using System.Collections.Generic;

using System.IO;

using syberia.Models;

namespace syberia.Helpers
{
	public static class Constants
	{
		/// <summary>
		/// Each pattern is anchored at both ends and tests a whole digits-only string. Visa allows
		/// 13 or 16 digits starting with 4. Amex allows 15 digits starting with 34 or 37.
		/// MasterCard allows 16 digits starting with 51-55 or 2221-2720. Discover allows 16 digits
		/// starting with 6011 or 65. The None entry matches any single line, so a caller that walks
		/// the entries in order can use it as the fallback.
		/// </summary>
		public static Dictionary<CardType, string> CreditCardRegex =
			new Dictionary<CardType, string>
		{
			{ CardType.Visa, @"^4[0-9]{12}(?:[0-9]{3})?$" },
			{ CardType.AmericanExpress, @"^3[47][0-9]{13}$" },
			{ CardType.MasterCard, @"^(?:5[1-5][0-9]{2}|222[1-9]|22[3-9][0-9]|2[3-6][0-9]{2}|27[01][0-9]|2720)[0-9]{12}$" },
			{ CardType.Discover, @"^6(?:011|5[0-9]{2})[0-9]{12}$" },
			{ CardType.None, "^.*$" }
		};

		/// <summary>
		/// There is no entry for CardType.None, so reading CardTypeString[CardType.None] with the
		/// indexer throws KeyNotFoundException. Callers that can hold None need TryGetValue or
		/// ContainsKey.
		/// </summary>
		public static Dictionary<CardType, string> CardTypeString =
			new Dictionary<CardType, string>
		{
			{ CardType.Visa, "VISA" },
			{ CardType.AmericanExpress, "AMEX" },
			{ CardType.MasterCard, "MC" },
			{ CardType.Discover, "DISC" }
		};
		/// <summary>
		/// 2000 days is about 5.5 years.
		/// </summary>
		public static readonly int DataValidFor2000Days = 2000;

		/// <summary>
		/// Kept as decimal so money arithmetic stays exact. For example, 40m * 0.065m is exactly
		/// 2.600m, with no binary rounding error.
		/// </summary>
		public static readonly decimal BRATETOTaxRate = 0.065m;

		/// <summary>
		/// Counts nine characters. RegexEINNumber further down expects nine digits plus a hyphen,
		/// which is ten characters.
		/// </summary>
		public static readonly int ValidationMaxLengthEINNumber = 9;

		public static readonly int ValidationMaxLengthBusinessName = 30;

		public static readonly int ValidationMaxLengthContactName = 30;
		public static readonly int ValidationMaxLengthName = 25;
		public static readonly int MaxVehicles = 10;
		/// <summary>
		/// A ten-digit number with no separators or country code exactly fills this limit.
		/// </summary>
		public static readonly int ValidationMaxLengthPhone = 10;
		public static readonly int ValidationMaxLengthPhoneNonUS = 13;
		public static readonly int ValidationMaxLengthZip = 5;
		/// <summary>
		/// Allows up to ten characters for postal codes, against five for ValidationMaxLengthZip.
		/// </summary>
		public static readonly int ValidationMaxLengthZipForInternational = 10;
		public static readonly int ValidationMaxLengthCity = 20;
		public static readonly int ValidationMaxLengthAddress = 30;
		public static readonly int ValidationMaxLengthEmail = 50;

		public static readonly int ValidationMaxLengthVehicleYear = 4;
		public static readonly int ValidationMaxLengthLicensePlate = 10;

		public static readonly int ValidationMaxDrivingLicenseNumber = 20;

		public static readonly int ValidationMaxLengthVehicleName = 50;

		public static readonly int ValidationMaxLengthIntMonth = 2;
		public static readonly int ValidationMaxLengthIntYear = 4;
		/// <summary>
		/// Sixteen is the longest length any CreditCardRegex entry accepts. Amex stops at 15
		/// digits.
		/// </summary>
		public static readonly int ValidationMaxLengthCCNumber = 16;

		public static readonly int ValidationMaxLengthUsername = 32;
		public static readonly int ValidationMaxLengthPassword = 32;
		/// <summary>
		/// Matches RegexPin, which accepts exactly four digits.
		/// </summary>
		public static readonly int ValidationMaxLengthPIN = 4;

		public static readonly int MaxAmountForReplenishAndLowBalance = 9999;
		/// <summary>
		/// Four digits hold values up to 9999, the same as ValidationMaxReplenishAmount.
		/// </summary>
		public static readonly int ValidationMaxReplenishAmountLength = 4;
		public static readonly int ValidationMaxReplenishAmount = 9999;
		/// <summary>
		/// The int limits here are for input validation. The decimal ones that follow use the same
		/// scale but suit money arithmetic directly.
		/// </summary>
		public static readonly int ValidationMinReplenishAmount = 10;
		public static readonly decimal MinReplenishAmountForPersonal = 10;
		/// <summary>
		/// Business replenishment has a minimum of 40, four times the personal minimum of 10.
		/// SuggestedMinReplenishAmount below also uses 40.
		/// </summary>
		public static readonly decimal MinReplenishAmountForBusiness = 40;
		public static readonly decimal ReserveTripCharge = 10;
		public static readonly decimal MaxReplenishandLowBalAmount= 9999;

		public static readonly int SuggestedMinReplenishAmount = 40;

		public static readonly int WaitTimeInMilliSeconds = 350;
		/// <summary>
		/// These intervals are doubles, unlike the int WaitTimeInMilliSeconds.
		/// </summary>
		public static readonly double IntervalForStatusCheck = 5000;
		public static readonly double IntervalForBasicDataCheck = 2500;
		/// <summary>
		/// Holds a culture name, not a numeric format pattern.
		/// </summary>
		public static readonly string DefaultCurrencyFormat = "en-US";
		/// <summary>
		/// The array size is fixed at 5 in the expression, so the initializer must list exactly
		/// five elements or the code will not compile. It is a mutable public array, so any element
		/// written by one caller is seen by all others.
		/// </summary>
		public static string[] NonUSCurrency = new string[5] { ",", "€", "£", "(", ")" };

		public static readonly string DefaultCountryCode = "US";
		public static readonly string DEFAULTSTATE = "FL";
		public static readonly string DEFAULTCOUNTRY = "USA";
		public static readonly string CANADACODE = "CAN";


		/// <summary>
		/// In .NET, \d also matches non-ASCII Unicode decimal digits unless RegexOptions.ECMAScript
		/// is used. This pattern matches one character at a time, so it finds every non-digit in
		/// the input.
		/// </summary>
		public static readonly string RegexReplaceNonDigits = @"[^\d]";
		public static readonly string RegexOnlyDigits = @"[\d]";
		/// <summary>
		/// The trailing $ means this matches a disallowed character only at the very end of the
		/// input, or just before a final newline. For "abc1" it matches the 1. For "ab1c" it finds
		/// nothing.
		/// </summary>
		public static readonly string RegexReplaceNonletters = @"[^a-zA-Z-]$";
		public static readonly string RegexOnlyletters = @"[a-zA-Z-]$";
		/// <summary>
		/// Unanchored, so it matches every character that is not a letter, hyphen or space,
		/// wherever it appears.
		/// </summary>
		public static readonly string RegexReplaceNonLettersExceptHyphenWithSpaces = @"[^a-zA-Z -]";
		public static readonly string RegexOnlyLettersExceptHyphenWithSpaces = @"^[A-Za-z -]+$";
		public static readonly string RegexReplaceNonLettersWithSpaces = @"[^a-zA-Z ]$";
		public static readonly string RegexOnlyLettersWithSpaces = @"^[A-Za-z ]+$";
		/// <summary>
		/// \w covers letters, digits and underscore, including non-ASCII letters. So this leaves
		/// underscores and accented letters unmatched.
		/// </summary>
		public static readonly string RegexReplaceNonAlphaNumeric = @"[^\w]";
		public static readonly string RegexOnlyAlphaNumeric = @"[a-zA-Z0-9]$";
		public static readonly string RegexReplaceNonAlphaNumericWithSpaces = @"[^A-Za-z0-9 ]$";
		public static readonly string RegexOnlyAlphaNumericWithSpaces = @"^[0-9A-Za-z ]+$";
		/// <summary>
		/// Matches any single character that is not an ASCII letter, digit or whitespace.
		/// </summary>
		public static readonly string RegexOnlyAlphaNumericWithOutSpecialChars = @"[^a-zA-Z0-9\s]";
		public static readonly string RegexEmail = @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$";
		/// <summary>
		/// The first lookahead needs the first 8 or more characters to contain no whitespace. The
		/// next two need at least one digit and one letter somewhere. The main part caps the total
		/// at 8-32 characters. "abc12345" passes. "abcdefgh" fails because it has no digit. "abcd
		/// 1234" fails because a space falls within the first eight characters.
		/// </summary>
		public static readonly string RegexPassword = @"^(?=\S{8,32})(?=.*[0-9]+.*)(?=.*[a-zA-Z]+.*).{8,32}$";
		/// <summary>
		/// Accepts four-digit values from 1000 to 9999. "0123" fails because the first digit cannot
		/// be zero.
		/// </summary>
		public static readonly string RegexPin = @"^([1-9][0-9]{3})$";
		/// <summary>
		/// Unanchored, so it succeeds whenever 13 to 16 digits appear in a row anywhere in the
		/// input, even with other text around them.
		/// </summary>
		public static readonly string RegexCCLength = @"[0-9][0-9]{12,15}";
		public static readonly string RegexUsername = @"^[a-zA-Z0-9.@_-]{1,}$";
		/// <summary>
		/// The letter ranges leave out O and o, while digits, including 0, are allowed. "ABC1234"
		/// passes, "O12" fails, and the empty string fails because of the +.
		/// </summary>
		public static readonly string RegexFloridaLicensePlate = @"^[a-np-zA-NP-Z0-9]+$";
		/// <summary>
		/// The unescaped hyphen in "#-_" makes a range from '#' to '_' in ASCII order. That range
		/// covers digits, uppercase letters and many punctuation marks, so the class accepts more
		/// than the characters listed one by one.
		/// </summary>
		public static readonly string RegexUsernameLoginScreen = @"^[a-zA-Z0-9.@#-_=?%*! ]{1,}$";
		/// <summary>
		/// Needs the exact shape "12-3456789": a non-zero first digit, one more digit, a hyphen,
		/// then seven digits.
		/// </summary>
		public static readonly string RegexEINNumber = @"^[1-9]\d-\d{7}$";

		/// <summary>
		/// Like the other patterns ending in $, this matches a disallowed character only at the end
		/// of the input.
		/// </summary>
		public static readonly string RegexDrivingLicenseNumber = @"[^A-Za-z0-9- ]$";


		public static readonly string GOOGLEPLACESAPIKEY = "049112119090054126078034059045099075042083119105101093091082087072056085069120112115034112076039104033123063099103042076094115061049100075078115114062044109076124065048114118039039059102067063086108102110082056061052069115109050113056097";
		public static readonly string CLIENTID = "059088094047080103090066099079126041097097074061081078107046078094039059084070124100102035046056085043073078100110090089055036055105062116101047125125092067059051088095047088112078121096086079046039054125035090045046052064055117044050104100072060107110050042107094113066084061058086112053051107034079105109105071051084107056097089036060064081105063092090038058099092041060059085096066113082119056119084061075121095089071121066062054060";
		public static readonly string REDIRECTURI = "095100034116093087043040124059099079104122120040085060078074058033109063098122032057119124095058033036044073049106110043038053047120106051081090104094120042116074075056041066110055048067061055106062050047080068119058110057070052115056079044054125086123055033089095072071090034100072078072115120085124079118081077096076032081038074080052054045044114065068035085110100061122110121102042061102124084035053080032079101032076111055089042056040097064088069078049118088049089041033045066052064070054086060082056062070094064091045105056044";
		public static readonly string TOKENIZE_SANDBOX_APIKEY = "115060122068113091093103111079069075062092053057084097113061043108073033089099036032097033125064121041093051114093038081070066056063074036097071046088075065106107126116064042062081087085082126034";
		public static readonly string TOKENIZE_SANDBOX_APISECRET = "078075114081044063095119064070113076091115100075051062055074033066114083079055091073055111111035121099100076035102068125113050097075091051079122048102078032068087090075063047115079053039058121087091070083042125048112084100062093089062107062055042065039050071032119073035110037093064110072082078046080070112088120084074046032047111107122055071092036078050113112076074032092068087062055034";
		public static readonly string TOKENIZE_SANDBOX_TOKEN = "102096058101041104080108039125059037091055043116054120045037080097078110090073038043065044111114085119040042048093076071092056101037073043054120062097120126119088110073102051062086054035123067115047125084097075083070084044061083074122114070106040076083061068032067094033060127091067085117045125034035118063119071052121113";
		public static readonly string TOKENIZE_PROD_APIKEY = "120053114042061039087115085032060047118122068106040079051080099121052121121043036049072084033058086040107069071127108105080077050078074110061038087047062122064117050071124068053109076064080121038";
		public static readonly string TOKENIZE_PROD_APISECRET = "044101111108075043116095102099114063088082103090105055067113074118122087057049059065065114051081052051120072032106116080090097046123101100072079126044032117055050123033100090070077114037101118051094046085109075051112123047043088110122119120109082037080101127109126126079065032061066034072125127126039104064059116076075090080074108124117042071035086117054101071091114092084034051066120080";
		public static readonly string TOKENIZE_PROD_TOKEN = "099099103104042101076105045032054043041099041062039079038089085047071106119123072095092040098111052071125045101082093060086070057052087123099107111063041045120074053056041068059052049112034051067066061051058111089101050111085054111052103095094058050051068052084048116055085101049047089051056047035055071093093100060041100";

        /// <summary>
        /// These messages are shown as they stand. Changing the wording does not affect any logic
        /// in this class.
        /// </summary>
        public static readonly string NoSearchResultsError = "Please ensure full criteria entered, Criteria includes: Full phone number, email address, previous Trip ID, First Name, Last Name. Cannot search by part of criteria. I.E. for email address, Must type jsmith@example.com; Not jsmith or example.com";
		public static readonly string NetworkTimeout = "A network timeout occured, please try again or contact support.";

		public static readonly string ContactBRATETO = "Data values null";
		public static readonly string CredentialsExpired = "Your password is expired. Please change your password here!";
		public static readonly string CredentialsUpdated = "Your password has been successfully updated.";
		public static readonly string TokenError = "please re-enter credit card number.";

		public static readonly string UserAgreement = "By signing below, I acknowledge that I have been informed about the proper placement of the Visitor Toll Pass™ hang tag. My signature also certifies that I understand that failure to follow these procedures may result in additional fees.";
		public static readonly string TripReopen = "Your trip has been re-opened";
		/// <summary>
		/// A one-character status code. Comparisons against it are exact string matches.
		/// </summary>
		public static readonly string ActiveReservationStatus="S";

		/// <summary>
		/// Private route segments. They only serve to build the public address fields below.
		/// </summary>
		private static readonly string PAYMENTCONTROLLER = "Payments";
		private static readonly string AUTHENTICATIONCONTROLLER = "Authentication";
		private static readonly string CUSTOMERSECURITYCONTROLLER = "CustomerSecurity";

		private static readonly string CUSTOMERPROFILECONTROLLER = "CustomerProfile";
		private static readonly string ACTIVITYCONTROLLER = "Activity";
		private static readonly string AUTHORIZE = "Authorize";
		private static readonly string APPLICATIONCONTROLLER = "ApplicationData";
		private static readonly string AUTHENTICATEACTION = "Authenticate";
		private static readonly string PAYMENTACTION = "MakePayment";
		private static readonly string ACTIVITYACTION = "GetActivity";
		private static readonly string MODIFYACTION = "ModifyProfile";
		private static readonly string GETACTION = "GetData";

		private static readonly string EPASSSITE = "SyberiaWeb";


		//Base Url
		public static readonly string BASEURL = System.Environment.GetEnvironmentVariable("VTP_BASEURL") ?? "https://api.tollservice.example";

		/// <summary>
		/// Holds a bare file name with no directory.
		/// </summary>
		public static readonly string CERTIFICATEFILENAME = "vtp.tollservice.example_prod_2023.pfx";

		//Prod
		private static string EPASSSERVER = System.Environment.GetEnvironmentVariable("VTP_EPASSSERVER") ?? "https://portal.tollservice.example";

		/// <summary>
		/// Fixed key strings. Changing one means anything looked up under the old key is not found
		/// under the new one.
		/// </summary>
		public static readonly string LOCALSTORAGEIDAPPLICANTS = "LocalApplicants";
		public static readonly string REALMCOUNTRIES = "CountryCodes";
		public static readonly string REALMSTATES = "StateCodes";
		public static readonly string REALMCARRENTALAGENCIES = "CarRentalAgencies";
		/// <summary>
		/// Declared const rather than static readonly, so unlike the other fields these two can be
		/// used as switch case labels and in attribute arguments.
		/// </summary>
		public const string ALERTPAYMENT = "UPDATE_PAYMENT";
		public const string ALERTVEHICLE = "UPDATE_VEHICLE";


		//URLs
		public static readonly string LOGINURL = Path.Combine(BASEURL, AUTHENTICATIONCONTROLLER, AUTHENTICATEACTION, 9.ToString());
		public static readonly string PASSWORDRESETREQUESTURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, 10.ToString());
		public static readonly string PASSWORDRESETATTEMPTURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, 11.ToString());
		public static readonly string FORGOTPASSWORDURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, 12.ToString());


		/// <summary>
		/// The numeric suffixes are not unique by themselves. 16 appears under both the Activity
		/// and CustomerProfile controllers, and 23 appears with and without the GetActivity action,
		/// so only the full path tells endpoints apart.
		/// </summary>
		public static readonly string MAKEPAYMENTURL = Path.Combine(BASEURL, PAYMENTCONTROLLER, PAYMENTACTION, 14.ToString());
		public static readonly string GETTOLLACTIVITYURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, 15.ToString());
		public static readonly string GETPAYMENTACTIVITYURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, 16.ToString());
		public static readonly string GETLATESTSTATEMENTURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, 21.ToString());
		public static readonly string GETDOWNLOADABLESTATEMENTURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, 22.ToString());

		public static readonly string GETACCOUNTALERTSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, 23.ToString());

		public static readonly string GETLANDINGPAGEINFOURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 25.ToString());

		/// <summary>
		/// Shares the suffix 23 with GETACCOUNTALERTSURL, but the added GetActivity segment makes
		/// it a different path.
		/// </summary>
		public static readonly string GETALERTPAGEURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 23.ToString());

		public static readonly string GETCUSTOMERINFOURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 26.ToString());
		public static readonly string GETCLOSEDACCOUNTSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 116.ToString());

		/// <summary>
		/// Uses the same suffix 16 as GETPAYMENTACTIVITYURL, but with the CustomerProfile
		/// controller.
		/// </summary>
		public static readonly string SETBILLINGINFOURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, 16.ToString());

		public static readonly string SETACCOUNTPREFERENCESURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, 18.ToString());

		public static readonly string REMOVECARDONFILEURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, 19.ToString());

		public static readonly string SETCONTACTINFOURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 20.ToString());


		public static readonly string UPDATETRIPCUSTOMERURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 37.ToString());

		public static readonly string TOKENIZECCURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 47.ToString());

		public static readonly string TRIPUPDATEPAYMENTINFO = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 36.ToString());
		public static readonly string TRIPENDTRIP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 30.ToString());
		public static readonly string TRIPEXTENDTRIP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 45.ToString());

		public static readonly string TRIPCHECKINTRANSPONDERS = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 48.ToString());


		/// <summary>
		/// Endpoints that change data go through CustomerProfile with ModifyProfile, while reads go
		/// through Activity with GetActivity.
		/// </summary>
		public static readonly string TRIPLOGINURL = Path.Combine(BASEURL, AUTHENTICATIONCONTROLLER, AUTHENTICATEACTION, 27.ToString());
		public static readonly string TRIPISTRANSPONDERAVAILABLEURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 28.ToString());
		public static readonly string TRIPSTARTTRIPURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 29.ToString());
		public static readonly string TRIPASSIGNVEHICLEURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 35.ToString());
		public static readonly string TRIPPENDINGTRANSPONDERSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 42.ToString());
		public static readonly string TRIPGETRESERVATIONSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 44.ToString());

		public static readonly string TRIPSEARCHTRIPSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 32.ToString());

		public static readonly string TRIPGETTRIPDETAILURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 34.ToString());

		public static readonly string TRIPACCOUNTALERTSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 49.ToString());

		public static readonly string TRIPUPDATEACCOUNTALERTURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 50.ToString());

		public static readonly string TRIPINSERTCOMMENTURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 52.ToString());

		public static readonly string TRIPGETCOMMENTSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 51.ToString());

		public static readonly string TRIPGETTRANSACTIONSURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 33.ToString());

		public static readonly string TRIPCHANGEPASSWORDURL = Path.Combine(BASEURL, AUTHENTICATIONCONTROLLER, AUTHENTICATEACTION, 68.ToString());

		public static readonly string TRIPGETEMAILSLISTURL = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 69.ToString());
		public static readonly string TRIPSENDEMAILURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 70.ToString());
		public static readonly string TRIPREOPENURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 71.ToString());
		/// <summary>
		/// Error logging goes through the ApplicationData/GetData route, the same one as the
		/// country, state and rental-agency lookups below.
		/// </summary>
		public static readonly string LOGAPPERRORURL = Path.Combine(BASEURL, APPLICATIONCONTROLLER, GETACTION, 41.ToString());
		public static readonly string RESERVETRIPURL = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 88.ToString());
		public static readonly string TRANSPONDERASSIGNED = Path.Combine(BASEURL, AUTHENTICATIONCONTROLLER, AUTHENTICATEACTION, 90.ToString());
		public static readonly string LOGINURLFORVTP = Path.Combine(BASEURL, AUTHENTICATIONCONTROLLER, AUTHENTICATEACTION, 91.ToString());
		public static readonly string GETACTIVITYFORVTP = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 92.ToString());
		public static readonly string GETCUSTOMERINFOFORVTP = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 93.ToString());
		public static readonly string USERNAMEAVAILABLECHECK = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 100.ToString());
		public static readonly string GETTRIPSTATUSFORVTP = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 109.ToString());
		public static readonly string GETALERTSFORVTP = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 101.ToString());
		public static readonly string GETRESERVATIONINFO = Path.Combine(BASEURL, ACTIVITYCONTROLLER, ACTIVITYACTION, 117.ToString());
		public static readonly string UPDATEVEHICLEFORVTP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 104.ToString());
		public static readonly string EXTENDTRIPFORVTP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 96.ToString());

		public static readonly string UPDATECREDITCARDFORVTP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 94.ToString());
		public static readonly string UPDATECONTACTINFOFORVTP = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 95.ToString());

		public static readonly string UPDATEPAYMENTINFOFORRESERVEDCUSTOMERS = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 114.ToString());
		public static readonly string EXTENDTRIPFORRESERVEDCUSTOMERS = Path.Combine(BASEURL, CUSTOMERPROFILECONTROLLER, MODIFYACTION, 115.ToString());
		/// <summary>
		/// These account-security endpoints go through the CustomerSecurity/Authorize route. The
		/// older reset endpoints above skip the action segment.
		/// </summary>
		public static readonly string ENROLLDEVICEURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 105.ToString());
		public static readonly string BIOMETRICLOGIN = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 106.ToString());
		public static readonly string SOCIALIDAVAILABLECHECK = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 108.ToString());
		public static readonly string PASSWORDCHANGEURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 111.ToString());
		public static readonly string USERNAMECHANGEURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 110.ToString());
		public static readonly string FORGOTUSERNAMECHANGEURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 112.ToString());
		public static readonly string FORGOTPASSWORDCHANGEURL = Path.Combine(BASEURL, CUSTOMERSECURITYCONTROLLER, AUTHORIZE, 113.ToString());
		public static readonly string GETCOUNTRYCODESURL = Path.Combine(BASEURL, APPLICATIONCONTROLLER, GETACTION, 97.ToString());
		public static readonly string GETSTATECODESURL = Path.Combine(BASEURL, APPLICATIONCONTROLLER, GETACTION, 98.ToString());
		public static readonly string GETRENTALAGENCIESURL = Path.Combine(BASEURL, APPLICATIONCONTROLLER, GETACTION, 99.ToString());
		
		/// <summary>
		/// These document and help links are fixed strings. They are not built from BASEURL or
		/// EPASSSERVER, so the environment variables do not change them.
		/// </summary>
		public static readonly string EPASSUSERAGREEMENT = "https://portal.tollservice.example/SyberiaWeb/docs/SYBERIAUserAgreement.pdf";
		
		public static readonly string EPASSPRIVACYAGREEMENT = "https://www.tollservice.example/agency-information/legal/policies/privacy-policy/";
		public static readonly string VTPFAQ = "https://travelertag.example/faq";
		public static readonly string VTPDROPBOXMAP = "https://travelertag.example/content/pdf/VTP-dropbox-map-web.pdf";
		public static readonly string VTPPICKUPMAP = "https://travelertag.example/content/pdf/vtp-pickup-map.pdf";
		/// <summary>
		/// Built from EPASSSERVER, which is read from its environment variable once at class load.
		/// The second segment starts without a separator, so Path.Combine keeps the server part.
		/// </summary>
		public static readonly string MAINTENANCEMODEURL = Path.Combine(EPASSSERVER, @"portal.webapi/api/maintenance/VTPAPP");

		/// <summary>
		/// A fixed address that does not depend on EPASSSERVER.
		/// </summary>
		public static readonly string TESTMAINTENANCEMODEURL = @"https://qa.tollservice.example/portal.webapi/api/maintenance/VTPAPP";

		public static readonly string VTPAPPSTOREURLiOS = "https://apps.apple.com/us/app/visitor-toll-pass/id1465792148";

		/// <summary>
		/// EPASSSERVER and EPASSSITE must both stay declared above this line for the same
		/// initialization-order reason as the API addresses.
		/// </summary>
		public static readonly string BASEEPASSURL = Path.Combine(EPASSSERVER, EPASSSITE);
		/// <summary>
		/// The added segment already contains '/' characters, which Path.Combine leaves alone. On
		/// Windows the result mixes '\' from the join with these '/' characters.
		/// </summary>
		public static readonly string TRIPWEBFEEDBACKURL = Path.Combine(BASEEPASSURL, @"feedback/index/TRIP");
		/// <summary>
		/// Uses the same 2500 value as IntervalForBasicDataCheck.
		/// </summary>
		public static readonly double IntervalForRecurringCheck = 2500;
	}
}
