/*
 * Validates user-entered strings such as names, amounts, card details, contact fields, addresses,
 * credentials and vehicle data, and builds a few fixed status messages. Most validators follow the
 * same order: reject or accept empty input, reject input over a length limit from Constants, then
 * match a Constants pattern through IsValid. IsValid builds a new Regex from the pattern on every
 * call. The static Name property is shared state for the whole process; FirstName and LastName
 * re-split it each time they are read.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;

namespace syberia.Helpers
{
    public static class CommonValidations
    {
        /// <summary>
        /// Turns runs of whitespace into single spaces and then splits on the space, so "Mary  Ann
        /// Smith" gives ["Mary", "Ann", "Smith"]. Null or empty input returns null rather than an
        /// empty array, so callers must check for null.
        /// </summary>
        public static string[] GetNameArray(string Name)
        {
            if (string.IsNullOrEmpty(Name))
                return null;

            Name = Regex.Replace(Name, @"\s+", " "); //removing multiple extra spaces
            return Name.Split(' ');
        }

        /// <summary>
        /// Shared static value read by FirstName and LastName; setting it changes what both return
        /// everywhere in the process.
        /// </summary>
        public static string Name { get; set; }

        /// <summary>
        /// Returns the first word of Name, or an empty string when Name is null or empty.
        /// </summary>
        public static string FirstName
        {
            get
            {
                string[] NameArray = GetNameArray(Name);
                string Firstname = String.Empty;
                if (NameArray != null && NameArray.Length > 0)
                {
                    Firstname = NameArray[0];
                }
                return Firstname;
            }
        }

        /// <summary>
        /// Rejoins every word after the first, so "Mary Ann Smith" gives "Ann Smith". A single-word
        /// Name gives an empty string.
        /// </summary>
        public static string LastName
        {
            get
            {
                string[] NameArray = GetNameArray(Name);
                string Lastname = String.Empty;
                if (NameArray != null && NameArray.Length > 1)
                {
                    Lastname = string.Join(" ", NameArray.Skip(1).ToArray<string>());
                }
                return Lastname;
            }
        }

        /// <summary>
        /// True only for a non-empty string made entirely of whitespace; "" returns false because
        /// of the length check. Calling Trim on a null input throws.
        /// </summary>
        public static Boolean IsOnlySpaces(string input)
        {
            if (input.Trim().Length == 0 && input.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string FieldIsRequired(string fieldName)
        {
            return fieldName + " is required";
        }

        public static string UpdatedSuccessfully(string data)
        {
            return data + " Updated Successfully";
        }

        public static string FieldMissing(string missingFields)
        {
            return missingFields + " Missing";
        }

        /// <summary>
        /// On failure, StringConstants.FailedToUpdate is used as a format string with the data name
        /// as its argument.
        /// </summary>
        public static string GetGenericToastMessageForUpdate(string dataAttemptedUpdateOn, bool wasSuccessful)
        {
            return wasSuccessful ? UpdatedSuccessfully(dataAttemptedUpdateOn)
                : string.Format(StringConstants.FailedToUpdate, dataAttemptedUpdateOn);
        }

        /// <summary>
        /// Accepts years from 1950 through the current year plus three, both inclusive. On success
        /// message is empty; otherwise it holds the reason.
        /// </summary>
        public static bool IsValidVehicleYear(string year, out string message)
        {
            int minYear = 1950;
            int maxYear;
            int yearToCheck;
            DateTime maxYearTime = DateTime.Now;
            maxYearTime = maxYearTime.AddYears(3);
            // The upper bound is fixed per call from the clock. If the current year is Y, the
            // maximum is Y + 3.
            maxYear = Convert.ToInt16(maxYearTime.ToString("yyyy"));

            try
            {
                // Text that is not a number, or a number beyond the Int16 range such as "40000",
                // throws here. The catch reports it as a missing field rather than as out of
                // range.
                yearToCheck = Convert.ToInt16(year);
            }
            catch (Exception)
            {
                message = CommonValidations.FieldIsRequired("Vehicle Year");
                return false;
            }

            if (yearToCheck < minYear)
            {
                message = string.Format("Vehicle year cannot be below {0}", minYear);
                return false;
            }

            if (yearToCheck > maxYear)
            {
                message = string.Format("Vehicle year cannot be greater than {0}", maxYear);
                return false;
            }

            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Accepts an integer amount from minLowBal through Constants.ValidationMaxReplenishAmount,
        /// both inclusive. The text is first passed through Helpers.StringCurrencyToIntegerString,
        /// and any exception from it counts as invalid. The logic is the same as
        /// IsValidReplenishAmount and shares its upper limit.
        /// </summary>
        public static bool IsValidLowBalanceAmount(string amount, int minLowBal = 10)
        {
            if (string.IsNullOrWhiteSpace(amount))
                return false;

            int AmountInt;
            try
            {
                if (!int.TryParse(Helpers.StringCurrencyToIntegerString(amount), out AmountInt))
                    return false;
            }
            catch
            {
                return false;
            }

            if (AmountInt < minLowBal)
                return false;

            return AmountInt <= Constants.ValidationMaxReplenishAmount;
        }

        /// <summary>
        /// Same checks as IsValidLowBalanceAmount, using minReplenishAmount as the lower bound.
        /// </summary>
        public static bool IsValidReplenishAmount(string amount, int minReplenishAmount = 10)
        {
            if (string.IsNullOrWhiteSpace(amount))
                return false;

            int AmountInt;
            try
            {
                if (!int.TryParse(Helpers.StringCurrencyToIntegerString(amount), out AmountInt))
                    return false;
            }
            catch
            {
                return false;
            }

            if (AmountInt < minReplenishAmount)
                return false;

            return AmountInt <= Constants.ValidationMaxReplenishAmount;
        }

        /// <summary>
        /// Checks the length pattern first, then applies the Luhn checksum to all-digit input.
        /// </summary>
        public static bool IsValidCC(this string digits)
        {
            if (!IsValid(Constants.RegexCCLength, digits))
                return false;
            
            var cNumbers = digits.ToCharArray();

            if (cNumbers.All(Char.IsDigit))
            {
                // Walks the digits from the right and doubles every second one, subtracting 9 when
                // the doubled value exceeds 9. For 79927398713 the reversed, adjusted digits are
                // 3,2,7,7,9,6,7,4,9,9,7, which sum to 70; 70 % 10 == 0, so the checksum passes.
                int total = cNumbers.Reverse()
                    .Select(c => c - '0')
                    .Select((thisNum, i) =>
                    {
                        if (i % 2 != 0)
                        {
                            var timesTwo = thisNum * 2;
                            return timesTwo <= 9 ? timesTwo : timesTwo - 9;
                        }
                        return thisNum;
                    })
                    .Sum();
                return total % 10 == 0;
            }
            return false;
        }

        public static bool IsValidCCMonth(this string month)
        {
            if (!int.TryParse(month, out var monthAsInt))
                return false;

            return monthAsInt >= 1 && monthAsInt <= 12;
        }

        /// <summary>
        /// Has no upper bound; any parsed year from the current calendar year onward passes.
        /// </summary>
        public static bool IsValidCCYear(this string year)
        {
            if (!int.TryParse(year, out var yearAsInt))
                return false;

            return yearAsInt >= DateTime.Now.Year;
        }

        /// <summary>
        /// Compares against the current time including the time of day, so an expiry at midnight
        /// today already fails later today.
        /// </summary>
        public static bool IsValidCCExpiration(DateTime expiryDate)
        {
            return expiryDate >= DateTime.Now;
        }

        public static bool IsValidEmail(string email)
        {
            if (email.Length > Constants.ValidationMaxLengthEmail)
                return false;

            return IsValid(Constants.RegexEmail, email);
        }

        

        public static bool IsValidPIN(string pin)
        {
            if (pin.Length > Constants.ValidationMaxLengthPIN)
                return false;

            return IsValid(Constants.RegexPin, pin);
        }

        /// <summary>
        /// US numbers must have exactly ValidationMaxLengthPhone characters. Non-US numbers may
        /// have from 4 up to ValidationMaxLengthPhoneNonUS characters. Both kinds must be digits
        /// only.
        /// </summary>
        public static bool IsValidPhone(string phone, bool nonUS = false)
        {
            if (phone.Length != Constants.ValidationMaxLengthPhone && !nonUS)
                return false;

            if ((phone.Length > Constants.ValidationMaxLengthPhoneNonUS || phone.Length < 4) && nonUS)
                return false;

            return IsValid(Constants.RegexOnlyDigits, phone);
        }

		/// <summary>
		/// The alternate phone is optional: null or empty passes, and anything else must meet the
		/// US length and digit rules.
		/// </summary>
		public static bool IsValidAltPhone(string phone)
		{
			if (string.IsNullOrEmpty(phone))
				return true;

            if (phone.Length != Constants.ValidationMaxLengthPhone)
				return false;

			return IsValid(Constants.RegexOnlyDigits, phone);
		}

		public static bool IsValidAddress(string address)
		{
			if (string.IsNullOrEmpty(address))
				return false;

			if (address.Length > Constants.ValidationMaxLengthAddress)
				return false;

			return IsValid(Constants.RegexOnlyAlphaNumericWithSpaces, address);
		}

		/// <summary>
		/// Splitting with a null separator splits on any whitespace character and drops the empty
		/// pieces, so "a b\tc" becomes "abc".
		/// </summary>
		public static string RemoveWhitespace(this string str)
		{
			return string.Join("", str?.Split((string[])null, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>
		/// Optional variant of IsValidAddress: empty passes, but a whitespace-only value is
		/// rejected before the length and pattern checks.
		/// </summary>
		public static bool IsValidAddress2(string address)
		{
			if (string.IsNullOrEmpty(address))
				return true;

			if (IsOnlySpaces(address))
				return false;

			if (address.Length > Constants.ValidationMaxLengthAddress)
				return false;

			return IsValid(Constants.RegexOnlyAlphaNumericWithSpaces, address);
		}


        public static bool IsValidZip(string zip, string country)
        {
            if (string.IsNullOrEmpty(zip))
                return false;


            // This is an exact, case-sensitive comparison, so "United States" takes the
            // international branch. That branch allows a shorter alphanumeric code instead of an
            // exact-length digit code.
            if(country.Equals("UNITED STATES"))
			{
				if (zip.Length != Constants.ValidationMaxLengthZip)
					return false;

				return IsValid(Constants.RegexOnlyDigits, zip);
			}
            else
			{
				if (zip.Length > Constants.ValidationMaxLengthZipForInternational)
					return false;

				return IsValid(Constants.RegexOnlyAlphaNumeric, zip);
			}
        }

        public static bool IsValidCity(string city)
        {
			if (string.IsNullOrEmpty(city))
				return false;

			if (city.Length > Constants.ValidationMaxLengthCity)
				return false;

			return IsValid(Constants.RegexOnlyLettersWithSpaces, city);
        }

        public static bool IsValidFirstOrLastName(string name)
        {
			if (string.IsNullOrEmpty(name))
				return false;

			if (name.Length > Constants.ValidationMaxLengthName)
				return false;

            return IsValid(Constants.RegexOnlyLettersExceptHyphenWithSpaces, name);
        }

        public static bool IsValidBusinessName(string name)
        {
			if (string.IsNullOrEmpty(name))
				return false;

			if (name.Length > Constants.ValidationMaxLengthBusinessName)
				return false;

			return IsValid(Constants.RegexOnlyAlphaNumericWithSpaces, name);
        }

        /// <summary>
        /// Unlike IsValidBusinessName, null, empty or whitespace-only input counts as valid.
        /// </summary>
        public static bool IsValidBusinessNameOptional(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return true;

            if (name.Length > Constants.ValidationMaxLengthBusinessName)
                return false;

            return IsValid(Constants.RegexOnlyAlphaNumericWithSpaces, name);
        }

		public static bool IsValidUserName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			if (name.Length > Constants.ValidationMaxLengthUsername)
				return false;

			return IsValid(Constants.RegexUsername, name);
		}

		public static bool IsValidFullContactName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			if (name.Length > Constants.ValidationMaxLengthContactName)
				return false;

			return IsValid(Constants.RegexOnlyLettersWithSpaces, name);
		}


        public static bool IsValidBusinessEIN(string number)
        {
            // The maximum length is set here rather than in Constants; the format itself comes
            // from RegexEINNumber.
            var einNumberLength = 10;
            if (string.IsNullOrEmpty(number))
                return false;

            if (number.Length > einNumberLength)
                return false;

            return IsValid(Constants.RegexEINNumber, number);
        }

        public static bool IsValidPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
                return false;

            if (password.Length > Constants.ValidationMaxLengthPassword)
                return false;

            return IsValid(Constants.RegexPassword, password);
        }

        /// <summary>
        /// Both values must be non-empty and exactly equal. String.Equals is an ordinal,
        /// case-sensitive comparison.
        /// </summary>
        public static bool IsValidConfirmPassword(string password, string confirmPassword)
        {
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(confirmPassword))
                return false;

			if (password.Equals(confirmPassword))
                return true;
            else
                return false;
        }

        public static bool IsValidLicensePlate(string licensePlate, string licenseState)
        {
			if (string.IsNullOrEmpty(licenseState) || string.IsNullOrEmpty(licensePlate))
                return false;

            if (licensePlate.Length > Constants.ValidationMaxLengthLicensePlate)
                return false;

			// The state name is compared case-insensitively. Florida plates are rejected if they
			// contain an uppercase letter O; a lowercase "o" is not caught by this check.
			if(licenseState.ToUpper()=="FLORIDA")
			{
				if (licensePlate.Contains("O"))
					return false;

				return IsValid(Constants.RegexOnlyAlphaNumeric, licensePlate);
			}

			return IsValid(Constants.RegexOnlyAlphaNumeric, licensePlate);
		}

        /// <summary>
        /// Checks only that the length is from 5 up to ValidationMaxDrivingLicenseNumber; the
        /// characters are not checked.
        /// </summary>
        public static bool IsValidLicenseNumber(string licenseNumber)
        {
			if (string.IsNullOrEmpty(licenseNumber))
				return false;

			if (licenseNumber.Length > Constants.ValidationMaxDrivingLicenseNumber || licenseNumber.Length<5)
                return false;

			return true;
		}

        public static bool IsValidState(string licenseState)
        {
            if (string.IsNullOrWhiteSpace(licenseState))
                return false;

            try
            {
                // First throws when no StateName matches exactly, case-sensitively, and the catch
                // turns that into false. The selected abbreviation is not used.
                syberia.Model.AppData.StateCodes.Where(x => x.StateName == licenseState).Select(x => x.StateAbbr).First();
            }
            catch (Exception)
            {

                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts a username that is either plain alphanumeric or matches the email pattern. Both
        /// patterns are always evaluated.
        /// </summary>
        public static bool IsValidEditUsername(string username)
		{
			if (string.IsNullOrEmpty(username) || username.Length > Constants.ValidationMaxLengthUsername)
                return false;

            bool isLetterAndNumeric = IsValid(Constants.RegexOnlyAlphaNumeric, username);
			bool isEmail = IsValid(Constants.RegexEmail, username);

            return isLetterAndNumeric || isEmail;
        }

        public static bool IsValidLoginUsername(string username)
        {
            if (string.IsNullOrEmpty(username) || username.Length > Constants.ValidationMaxLengthUsername)
                return false;

            return IsValid(Constants.RegexUsernameLoginScreen, username);
        }

        /// <summary>
        /// Returns true if the pattern matches anywhere in the value unless the pattern anchors
        /// itself. A match that runs longer than the timeout set in GetRegex throws
        /// RegexMatchTimeoutException to the caller.
        /// </summary>
        public static bool IsValid(string regEx, string valueToAssert)
        {
#pragma warning disable CA1062 // Validate arguments of public methods
            return GetRegex(regEx).IsMatch(valueToAssert);
#pragma warning restore CA1062 // Validate arguments of public methods
        }

        /// <summary>
        /// A new compiled Regex is built on every call, so every validation pays the construction
        /// cost.
        /// </summary>
        static Regex GetRegex(string pattern)
        {
            TimeSpan regexTimeout = TimeSpan.FromSeconds(2); //set a timeout
            try
            {
                return new Regex(pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant, regexTimeout);
            }
            catch
            {
                // Retries with the same pattern and options but without a match time limit if the
                // first constructor throws.
                return new Regex(pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant); //Create without timeout in case of exceptions
            }
        }
    }
}
