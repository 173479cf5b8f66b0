/*
 * Holds the app's user-facing text as static readonly strings on one static class: validation
 * errors, alerts, loading and status lines, button labels and help notes. Most fields are fixed
 * literals. Several are interpolated from numeric limits on Constants, and those are built once,
 * when the class is first used, from the Constants values and the current culture at that moment.
 * A few fields are composite format patterns with numbered placeholders that callers fill through
 * string.Format. Others hold values that are not sentences, such as a digit string, a link, a
 * brace-containing payload text and platform names.
 */
using System;

namespace syberia.Helpers
{
    /// <summary>
    /// Being static, the class is never instantiated, and every field is read as
    /// StringConstants.Name. The fields are static readonly rather than const, so their
    /// initializers run in source order inside the type initializer on first access to any field.
    /// If reading a Constants member throws there, every later access to this class fails with
    /// TypeInitializationException. The readonly form is what lets initializers call ToString on
    /// Constants values. It is also why none of these fields can serve as a switch case label or an
    /// attribute argument.
    /// </summary>
    public static class StringConstants
    {
        public static readonly string ChooseValidReturnDate = "Please choose valid return date";
        /// <summary>
        /// Has the same text as SelectArrivalDate. As equal literals they share one interned string
        /// instance, but editing either literal leaves the other unchanged.
        /// </summary>
        public static readonly string ChooseValidArrivalDate = "Please choose arrival date";
        public static readonly string ReturnDateIsBehind = "Return date is behind Arrival date";
        /// <summary>
        /// Nearly matches GoToVmToScan, which has no space after the first period and ends with a
        /// period. The two values differ, so an equality check between them is false.
        /// </summary>
        public static readonly string PaymentInfoUpdateAfterQRCodeScan = "Please go to vending machine to scan your QR code. When finished scanning click on done";
        /// <summary>
        /// Differs from TripReturnDateExpiredText in spacing and the final period, so the two are
        /// not interchangeable where text is compared.
        /// </summary>
        public static readonly string TripInfoExpired = "Your trip return date is expired. Please choose a new return date";
        public static readonly string CalendarTitle = "Visitor Toll Pass - Transponder Return Time Reminder!";
        public static readonly string CalendarNotes = "Please drop transponder at airport location";
        public static readonly string CalendarLocation = "Level 1 in Terminal A, B or on Level 4 in Terminal C, MCO Airport, Orlando, FL";
        public static readonly string NewVersionMessage = "There is a new version of visitor toll pass app available. Please update your app to continue";
        /// <summary>
        /// The two leading spaces are part of the value, so any label showing it is indented, and
        /// trimming the value changes that layout. SignInWithFaceID carries the same padding.
        /// </summary>
        public static readonly string SignInWithTouchID = "  Sign in with Touch ID";
        public static readonly string SignInWithFaceID = "  Sign in with Face ID";
        /// <summary>
        /// The dollar amount is written into the text itself, so it stays the same whatever the
        /// business limits in Constants hold.
        /// </summary>
        public static readonly string UserStatementForBusiness = "When your account reaches the low balance, your card will automatically be charged the replenish amount. A minimum of $40 is required for both.";
        public static readonly string UnableToLocateTicket = "Unable to locate ticket";
        public static readonly string BiometricLoginFailureMessage = "In order to use Touch / Face ID next time, please login manually";
        /// <summary>
        /// Ends with a trailing space that stays in the value and in anything concatenated after
        /// it.
        /// </summary>
        public static readonly string UnableToLoadAppData = "Unable to load App data. Please try again later. ";
        public static readonly string ValidMinPrepaidBalance = "Can't be less than $10";
        public static readonly string ContinuePayMessage = "Continue and pay";
        public static readonly string GetSyberiaWithDiscountMessage = "Get E-PASS and pay";
        public static readonly string PreviousSearchMessage = "We found from your previous search. Do you want to copy ?";
        public static readonly string ForFreeMessage = "For Free";
        public static readonly string WithPromotionMessage = "With Promotion";
        public static readonly string FillFields = "Reference Number and License Plate are required";
        public static readonly string NetworkTimeout = "Unable to connect to E-PASS. Please check network settings or try back later";
        public static readonly string BiometricDescription = "Authenticate to Continue";
        public static readonly string BiometricNotEnrolled = "Biometric not enrolled";
        public static readonly string NewAccountException = "If this is a new account, please give us some time to process your information, you'll be ready to go in less than an hour";
        public static readonly string VehicleRequiredFields = "Error saving information, please try again.";
        public static readonly string PBPInvalidData = "Invalid data. Please check your contact details or try again later";
        public static readonly string LoginFieldsRequired = "Please Fill Username / Password";
        public static readonly string GenericMessageForLoading = "Please wait..";
        public static readonly string MakePaymentLoadingMessage = "Processing Payment..";
        public static readonly string GenericWelcomeMessageForLoading = "Please wait while app data is loading";
        public static readonly string UnableToLoad = "Unable to load data, please try later";
        public static readonly string ExtendTripMsg = "Modify this date if you wish to extend your trip. All times are based on Orlando local time.";
        public static readonly string FailedCCMonthValidation = "Not a valid month";
        public static readonly string CCExpired = "This card appears to be expired";
        public static readonly string FailedCCValidation = "Please check your card number";
        public static readonly string SuggestCCMonth = "CC Exp month must be later than the current month for the current year.";
        public static readonly string FailedCardType = "Please check your card type. JCB and Diners club card types are not supported.";
        /// <summary>
        /// Inside an interpolated string, the $ before the brace is a literal character and only
        /// the braces form a hole. The value is therefore printed right after a dollar sign, using
        /// the current culture's default formatting: a value of 25 yields "reload minimum $25 of
        /// low balance amount". It reads the same personal constant as MinReplenishAmount.
        /// </summary>
        public static readonly string MinLowBalanceAmount = $"Please reload minimum ${Constants.MinReplenishAmountForPersonal} of low balance amount";
        /// <summary>
        /// The upper limit is plain text here, as in MaxReplenishAmount, so changing a maximum in
        /// Constants does not alter either message.
        /// </summary>
        public static readonly string MaxLowBalanceAmount = "Low balance amount can't be more than $9999";
        public static readonly string MinReplenishAmount = $"Please reload minimum ${Constants.MinReplenishAmountForPersonal} of replenishment amount";
        public static readonly string MaxReplenishAmount = "Replenish amount can't be more than $9999";
        public static readonly string ValidLowBalanceAmount = "Please Enter a Valid Low Balance Amount";
        public static readonly string ValidReplenishAmount = "Please Enter a Valid Replenish Amount";
        public static readonly string PaymentInfoUpdated = "Payment Info Updated.";
        public static readonly string UnableToMakePayment = "Unable to make payment, please try later";
        public static readonly string UpdatingPaymentInfo = "There was a problem updating your payment information, please try again later.";
        public static readonly string FailedPayment = "We are unable to process your payment.  Please verify you entered your information correctly and try again, or contact the Service Center at 555-010-0199.";
        public static readonly string ProblemWithPayment = "There is a problem with your payment information, please go to payment information settings and make sure that it is entered correctly.";
        public static readonly string ZipCodeError = "There is a problem with your zipcode, please go to contact information settings and make sure that it is entered correctly.";
        public static readonly string CreditCardExpError = "Credit Card is expired. Please go to payment information settings and enter a new expiration date.";
        /// <summary>
        /// Composite format pattern whose {0} must be filled through string.Format. For example,
        /// string.Format(FailedToUpdate, "vehicle") gives "Unable to save vehicle, please try again
        /// …". Shown unformatted, the literal {0} reaches the user, and formatting it with no
        /// argument throws FormatException.
        /// </summary>
        public static readonly string FailedToUpdate = "Unable to save {0}, please try again or contact Service Center at 555-010-0199";
        public static readonly string LoginTrouble = "We are having trouble logging you in, please try again later or contact the Service Center at 555-010-0199";
        /// <summary>
        /// ToString("C") formats with the culture that is current when the class initializes,
        /// adding the currency symbol, group separators and the culture's decimals. Under en-US,
        /// limits of 10 and 9999 read "$10.00 and $9,999.00". A later change of culture does not
        /// rebuild the text.
        /// </summary>
        public static readonly string FailedReplenishAmountValidation = $"Replenish amount must be between {Constants.MinReplenishAmountForPersonal.ToString("C")} and {Constants.MaxReplenishandLowBalAmount.ToString("C")}";
        /// <summary>
        /// Unlike its neighbours, this field puts a literal $ before each value, uses default
        /// formatting, and reads the ValidationMinReplenishAmount and ValidationMaxReplenishAmount
        /// constants. Values of 10 and 9999 would give "$10 and $9999", with no cents or separator.
        /// Its style and range can therefore differ from the currency-formatted replenish messages.
        /// </summary>
        public static readonly string FailedLowBalanceAmountValidation = $"Low Balance amount must be between ${Constants.ValidationMinReplenishAmount} and ${Constants.ValidationMaxReplenishAmount}";
        /// <summary>
        /// Formats the business minimum and the shared maximum as currency.
        /// FailedReplenishBalanceAmountValidationForBusiness is built from the same expression in
        /// the same initializer, so the two fields hold equal text.
        /// </summary>
        public static readonly string FailedReplenishAmountValidationForBusiness = $"Replenish amount must be between {Constants.MinReplenishAmountForBusiness.ToString("C")} and {Constants.MaxReplenishandLowBalAmount.ToString("C")}";
        /// <summary>
        /// Uses the same business minimum and shared maximum as the replenish messages, so business
        /// low-balance and replenish limits always print the same range.
        /// </summary>
        public static readonly string FailedLowBalanceAmountValidationForBusiness = $"Low Balance amount must be between {Constants.MinReplenishAmountForBusiness.ToString("C")} and {Constants.MaxReplenishandLowBalAmount.ToString("C")}";
        public static readonly string UnsupportedCCType = "Unsupported credit card type.Please try again using one of the following supported card types: Visa, Mastercard, Discover, or American Express.";
        public static readonly string FailedReplenishBalanceAmountValidationForBusiness = $"Replenish amount must be between {Constants.MinReplenishAmountForBusiness.ToString("C")} and {Constants.MaxReplenishandLowBalAmount.ToString("C")}";
        public static readonly string FailedFloridaLicensePlateValidation = "Florida plates cannot contain the letter O";
        /// <summary>
        /// The length limit comes from Constants at initialization: a limit of 10 reads "should not
        /// be greater than 10 characters". The character rules that follow are fixed text.
        /// </summary>
        public static readonly string FailedLicensePlateValidation = $"Vehicle Plate should not be greater than {Constants.ValidationMaxLengthLicensePlate} characters. Only letters and numbers are allowed. Can't be empty";
        /// <summary>
        /// Takes its length from ValidationMaxDrivingLicenseNumber, which is separate from the
        /// plate limit, so the two messages can show different numbers.
        /// </summary>
        public static readonly string FailedDrivingLicenseValidation = $"License should not be greater than {Constants.ValidationMaxDrivingLicenseNumber} characters. Only letters and numbers are allowed. Can't be empty";
        public static readonly string AccountIsLocked = "Your account is curently locked, please contact the Service Center at 555-010-0199 to re-enable";
        public static readonly string AccountIsInvalid = "Your credentials are incorrect or your account is not eligible for this service. Please contact the Service Center at 555-010-0199.";
        public static readonly string BiometricErrorUnableToGetCustomerInfo = "Some thing went wrong, please login manually";
        /// <summary>
        /// Same text as BiometricLocalizedCanceledByUser. The fields are distinct, but their values
        /// compare equal.
        /// </summary>
        public static readonly string BiometricIncomingError = "User has denied the use of biometry for this app.";
        public static readonly string BiometricLocalizedErrorOne = "Canceled by another authentication.";
        public static readonly string BiometricLocalizedError = "Canceled by user.";
        public static readonly string BiometricLocalizedErrorNoIDFound = "No identities are enrolled.";
        public static readonly string BiometricLocalizedCanceledByUser = "User has denied the use of biometry for this app.";
        public static readonly string LicensePlateNotUnique = "The license plate you are trying to use is already in use. Please try again.";
        public static readonly string UsernameError = "Unable to validate username, please try again later.";
        public static readonly string UsernameValidation = "Username must be more than three characters";
        public static readonly string ValidateDriversLicense = "Failed to validate driver's license";
        /// <summary>
        /// The escaped quotes put literal double quotes around the app name in the shown title.
        /// </summary>
        public static readonly string PushNotificationsTitle = "\"Visitor Toll Pass\" Would Like to Send you Notifications";
        public static readonly string PushNotificationsDesc = "It is highly recommended that you enable notifications so that you do not miss an important notification.";
        public static readonly string FingerPrintTitle = "VTP Fingerprint Sign On";
        public static readonly string FingerPrintDesc = "You can Choose to Sign on to the VTP Mobile App Using your FingerPrint.";
        public static readonly string InvalidName = $"Name fields can't be empty. No special characters allowed. Must contain only letters and cannot be greater than {Constants.ValidationMaxLengthName}.";
        /// <summary>
        /// With ValidationMaxLengthZip at 5, this reads "Please enter a 5-digit zip code."; the
        /// hyphen follows the hole directly, so the number and "digit" join.
        /// </summary>
        public static readonly string InvalidZip = $"Please enter a {Constants.ValidationMaxLengthZip}-digit zip code.";
        public static readonly string InvalidPostal = "Please enter valid postal code.";
        public static readonly string InvalidAddress1 = $"No special characters allowed.Address line 1 must contain only letters, digits, or spaces and cannot be greater than {Constants.ValidationMaxLengthAddress} characters.";
        public static readonly string InvalidAddress2 = $"Address line 2 is not required but if entered, must contain only letters, digits, or spaces and cannot be greater than {Constants.ValidationMaxLengthAddress} characters";
        public static readonly string InvalidCity = $"City can't be empty. No special characters allowed. Must contain only letters and cannot be greater than {Constants.ValidationMaxLengthCity} characters.";
        public static readonly string InvalidEmail = "Email address is invalid.";
        /// <summary>
        /// Shares ValidationMaxLengthPhone with InvalidAltPhone, so changing that constant updates
        /// both messages together.
        /// </summary>
        public static readonly string InvalidPhone = $"Please enter a {Constants.ValidationMaxLengthPhone}-digit phone number.";
        /// <summary>
        /// The 5 and 13 bounds are literal text and do not follow any Constants value.
        /// </summary>
        public static readonly string InvalidPhoneNonUS = "Phone number cannot be less than 5 and more than 13 digits.";
        /// <summary>
        /// Holds literal braces and no numbered placeholder, so it can only be used verbatim.
        /// Passing it to string.Format as the pattern throws FormatException.
        /// </summary>
        public static readonly string TimedOutPayload = "{\"IsSuccessful\":false \"\",\"Message\":M004 due to local network issue from device}";
        public static readonly string InvalidAltPhone = $"Alternate phone number is not required but if entered, must be a {Constants.ValidationMaxLengthPhone}-digit phone number.";
        /// <summary>
        /// The maximum comes from ValidationMaxLengthUsername at initialization; the rest of the
        /// rule is fixed wording.
        /// </summary>
        public static readonly string InvalidUsername = $"Username is required and must contain only letters, digits, or a valid email address and cannot be greater than {Constants.ValidationMaxLengthUsername} characters. No spaces allowed";
        /// <summary>
        /// The count of 9 is literal here and in EINValidationMessage. EINFormatMessage describes
        /// the same nine digits grouped as 2 + 7 around a hyphen.
        /// </summary>
        public static readonly string InvalidEINNumber = "EIN Should contain 9 digits. No spaces allowed";
        public static readonly string UserAgreementNotChecked = "Please agree to the E-PASS User Agreement";
        public static readonly string InvalidState = "Invalid State. Please choose your License plate state";
        public static readonly string UsernameNotAvailable = "Username not available. Please choose a different username.";
        public static readonly string CreatePin = "Create PIN Number";
        public static readonly string DrivingLicenseNotAvailable = "Driving license already exists with a different account. Please enter a different license number.";
        public static readonly string LicensePlateNotAvailable = "license plate already exists with a different account. Please enter a different license plate.";
        public static readonly string InvalidConfirmPasswordEmptyMsg = "Confirm password can't be empty.";
        public static readonly string InvalidConfirmCredentials = "Passwords do not match.";
        public static readonly string InvalidCredential = "Password format is invalid.";
        public static readonly string InvalidPin = "PIN must contain exactly 4 digits.";
        public static readonly string OldCredential = "Enter your old password";
        public static readonly string EmptyCredential = "Password shouldn't be empty";
        public static readonly string UpdatedCredential = "Password Updated Successfully";
        public static readonly string UpdatedContactInfo = "Contact Information Updated";
        public static readonly string NewPassword = "Please enter a new password";
        public static readonly string EmptyPIN = "PIN shouldn't be empty";
        public static readonly string NewPIN = "Please enter a new PIN";
        public static readonly string UpdatedNewPIN = "New PIN Updated";
        public static readonly string UpdatedUsername = "Username Updated Successfully";
        public static readonly string UpdatedTripInfo = "Trip information Updated";
        public static readonly string ExtendTrip = "Your trip has been extended.";
        public static readonly string EnterUsername = "Please enter a username";
        public static readonly string EnterCredential = "Enter your password";
        public static readonly string CameraAccess = "To turn off camera access please go to the E-PASS app in your system settings and toggle the camera permissions switch.";
        public static readonly string StorageAccess = "To turn off storage access please go to the E-PASS app in your system settings and toggle the storage permissions switch.";
        public static readonly string NewVersionAvailable = "New Version Available";
        public static readonly string AndroidUpdateToNewVersion = "New version is available, please go to the Google Play Store to update it.";
        public static readonly string GoToGooglePlay = "Go to Play Store";
        /// <summary>
        /// Composite pattern that reads one DateTime argument several times. {0:MMM} is the
        /// abbreviated month name, {0:dd} the two-digit day, {0:hh} the 12-hour clock hour from 01
        /// to 12, and {0:mm tt} the minutes with the AM/PM designator, all taken from the
        /// formatting culture. The period, "at" and colon are literal text between the parts.
        /// </summary>
        public static readonly string ExpectedReturn = "Expected Return: {0:MMM}. {0:dd} at {0:hh}:{0:mm tt}";
        /// <summary>
        /// Uses {0:MMMM}, the full month name, where ExpectedReturn uses the abbreviation. The
        /// other date parts match, so both can be formatted from the same DateTime.
        /// </summary>
        public static readonly string ExpectedReturnDesc = "Visitor Toll Pass is currently undergoing routine maintenance and will be unavailable until: {0:MMMM}. {0:dd} at {0:hh}:{0:mm tt}. We apologize for the inconvenience. If you require assistance during regular business hours, please call the Service Center at 555-010-0199.";
        public static readonly string PushNotificationRoadPrefMsg = "Feature will be introduced in a future release";
        public static readonly string NoCameraAccess = "Camera Permission is not enabled. Please enable by going to Settings, E-PASS, Camera.";
        public static readonly string NoPhotoAccess = "Photos Permission is not enabled.Please enable by going to Settings, E-PASS, Photos.";
        public static readonly string UnknownFullName = "Unknown Full Name";
        public static readonly string UnknownEmail = "Unknown Email";
        /// <summary>
        /// The sentence is split around an amount. This part ends at "A minimum of" with no
        /// trailing space, and MinReplenishStatement2 starts with no leading space. Whoever joins
        /// them must insert the spaces and the amount, e.g. MinReplenishStatement1 + " $10 " +
        /// MinReplenishStatement2.
        /// </summary>
        public static readonly string MinReplenishStatement1 = "Edit credit card details and auto replenish amounts. If you have automatically bill my card selected ,when your account reaches your low balance, your card will be charged your set replenish amount. A minimum of";
        public static readonly string MinReplenishStatement2 = "is required for both.";
        public static readonly string HelpStatmentHeaderPageOne = "Pay By Plate Reference Number";
        public static readonly string HelpStatementFooterPageOne = "Your reference number can be found at the top of your invoice you receieved from Metro Roadway Agency.";
        public static readonly string HelpStatmentHeaderPageTwo = "Uniform Traffic Citation";
        public static readonly string HelpStatementFooterPageTwo = "Your Uniform Traffic Citation, or UTC, can be found at the top right corner of your citation.";
        /// <summary>
        /// Close to BusinessAccountHelpIconDesc and PINAlertMessage, but spacing, capitalization
        /// and the final period differ, so the three are not equal strings.
        /// </summary>
        public static readonly string PersonalAccountHelpIconDesc = "Create a unique 4 digit Personal Identification Number.This number is used for account recovery.PIN must not begin with a zero";
        public static readonly string ViewOfferLowestTollRateDesc = "Plus, you'll pay the lowest toll rate and earn E-PASS customer loyalty toll discounts on future tolls when you drive with E-PASS. You can use cash, check or credit card to add funds to your E-PASS account.";
        public static readonly string ViewOfferSignUpSyberiaDesc = "Sign up for E-PASS and for a limited time get a FREE transponder of your choice.We’ll apply the E-PASS rate to your total bill to save you as much as 40% today.";
        public static readonly string ViewOfferUnpaidTollDesc = "Select all unpaid toll invoices to apply this offer to your total bill.";
        public static readonly string SpecialOfferSignUpSyberiaDesc = "Sign up for E-PASS today and we'll apply the E-PASS rate to your total bill, saving you as much as 40%.";
        public static readonly string SpecialOfferNoThanksDesc = "No, thank you, i'll pay more";
        public static readonly string BusinessContactHelpIconInfo = "A business EIN number is required to register a new E-PASS business account.For more information please contact E-PASS.";
        public static readonly string BusinessAccountHelpIconInfo = "Create a unique 4 digit Personal Identification Number. This number is used for account recovery. PIN must not begin with a zero.";
        public static readonly string SyberiaUserAgreement = "I accept and agree to the E-PASS User Agreement";
        public static readonly string VehicleNameHelpIconDesc = "The Display name for your vehicle. This option comes in handy when filtering your account activity and keeping track of accounts with multiple vehicles.";
        public static readonly string CheckTicketNumberandLicensePlate = "Please check your ticket number and License plate";
        /// <summary>
        /// Digits only, with no separators or formatting, unlike the numbers written inside the
        /// messages.
        /// </summary>
        public static readonly string CallCustomerService = "15550100100";
        public static readonly string UsernameValidationMessage = "Must contain atleast 1 character or valid email address. No special Characters allowed.";
        public static readonly string UnableToLocateTicketDetails = "We are not able to locate the ticket. Please confirm the information and try again";
        public static readonly string PinValidationMessage = "Must be 4 digits, can't start with 0";
        public static readonly string PasswordValidationMessage = "Must contain atleast 8 characters, include atleast 1 letter.";
        public static readonly string ConfirmPasswordValidationMessage = "Passwords must match!";
        public static readonly string SignUpManuallyMessage = "Please sign up manually. Social sign-up is not supported. Missing first or last name.";
        public static readonly string EINValidationMessage = "Must contain 9 digits";
        public static readonly string EINFormatMessage = "Must Contain XX-XXXXXXX format";
        public static readonly string EINAlertMessage = "A business EIN number is required to register a new E-PASS business account. For more information please contact E-PASS";
        public static readonly string PINAlertMessage = "Create a unique 4 digit Personal Identification Number. This Number is used for account recovery. PIN must not begin with a zero";
        public static readonly string TryAgainLaterMessage = "Something went wrong. Please try to login again.";
        public static readonly string LoginManually = "Something went wrong. Please login manually.";
        public static readonly string InternalErrorMessage = "we are experiencing an internal server issue, Please try again later.";
        public static readonly string SessionExpired = "Session expired. Please login again to continue";
        public static readonly string CheckAmountForReplenishAndLowBalance = "Please check the amount you have entered";
        public static readonly string UpdateContactInfoFailed = "Unable to edit contact information, please try again later";
        public static readonly string ClearCacheMessage = "Are you sure you want to clear your application's cache? This will reset your app preferences";
        public static readonly string ClearCacheHeader = "Clear application cache?";
        public static readonly string UnableToUpdateMessage = "Unable to update information on account page when trip is ended. please come back when your trip is active.";
        public static readonly string LogOutAppMessage = "Are you sure you want to log out?";
        public static readonly string EmailSentSuccessResponse = "Your request has been sent to the email address provided, please check your inbox for further instructions. Once you have completed the reset password or request username process, return to the login screen and log into your E-PASS account.";
        public static readonly string EmailSentFailedResponse = "There was a problem processing your request please contact E-PASS customer service.";
        /// <summary>
        /// Embeds the same link that CallCenterStatementLink holds on its own, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public static readonly string CallCenterStatement = "For addtional information about contacting E-PASS, please go to https://tollagency.example";
        public static readonly string CallCenterStatementLink = "https://tollagency.example";
        public static readonly string LocalNotificationDetailedMessage = "Some information on your account appears to be missing, please update your information promptly so that you can continue to enjoy all the benefits of your account";
        public static readonly string InvalidTransponder = "Invalid transponder number";
        public static readonly string InvalidLicensePlate = "Invalid License Plate. Please Re-Enter Plate Number.";
        public static readonly string ExistingSocialAccountFound = "We found an existing account with sign up details you provided. Do you wish to login ?";
        public static readonly string ExistingSocialAccountNotFound = "We haven't found any existing social account. Do you wish to sign up?";
        public static readonly string EmailedStatement = "We sent an email. Please follow the instructions.";
        /// <summary>
        /// The quotes around Update My Trip are typographic (U+201C and U+201D), not ASCII, so
        /// searching or comparing with straight quotes won't match. ManuallyEnterLicensePlateText
        /// uses the same characters.
        /// </summary>
        public static readonly string HomePageStatusEndDateReminder = "Your trip is scheduled to end in 24 hours. Select “Update My Trip” to extend your trip or update your trip details.";
        public static readonly string HomePageStatusLicensePlateNoticeOne = "Once you leave the airport, your license plate will automatically pair to your account.";
        /// <summary>
        /// Repeats the text of UnableToPairLicensePlateText plus ManuallyEnterLicensePlateText,
        /// with a final period that the second lacks. The combined and split forms are kept
        /// separately.
        /// </summary>
        public static readonly string HomePageStatusLicensePlateNoticeTwo = "We were unable to pair your license plate. Please select “Update My Trip” below and manually enter your license plate from your rented vehicle to avoid any toll violations.";
        public static readonly string HomePageStatusEndDateReminderCustomMsg = "Your trip is scheduled to end in 24 hours. Go to trip information on the accounts page to extend your trip.";
        public static readonly string PendingStatus = "Pending..";
        public static readonly string TripIsNowActive = "Your trip is now active!";
        public static readonly string TripIsActive = "Your trip is active";
        public static readonly string TripIsInActiveMode = "Your trip is in-active mode!";
        public static readonly string TripIsEndingSoon = "Your trip is ending soon.";
        public static readonly string NoLicensePlateText = "No License Plate";
        public static readonly string UpdateRequiredText = "Update Required!";
        public static readonly string UnableToPairLicensePlateText = "We were unable to pair your license plate.";
        public static readonly string ManuallyEnterLicensePlateText = "Please select “Update My Trip” below and manually enter your license plate from your rented vehicle to avoid any toll violations";
        /// <summary>
        /// Lacks the space after the first period that TripInfoExpired has, and ends with a period,
        /// so the two texts differ.
        /// </summary>
        public static readonly string TripReturnDateExpiredText = "Your trip return date is expired.Please choose a new return date.";
        public static readonly string PaymentFailureErrorText = "There was a payment failure. Please update your payment details.";
        public static readonly string UpdateReturnDateButtonText = "Update trip info";
        public static readonly string UpdatePaymentButtonText = "Update Payment";
        public static readonly string PairedSuccessfullyText = "Paired Successfully";
        public static readonly string HangtagPairedSuccessfullyText = "Your hangtag has been paired successfully";
        public static readonly string OkayText = "Okay";
        public static readonly string UpdatedSuccessfullyText = "Updated successfully";
        public static readonly string QrCodeExpiredText = "Your QR Code is Expired. Try Again.";
        public static readonly string UsernamePasswordBlankText = "Username or password cannot be blank.";
        public static readonly string UsernameInvalidText = "Username cannot contain invalid charaters.";
        public static readonly string IncompleteGoogleText = "Incomplete Google Profile Registration Process";
        public static readonly string StartSignUpAgainText = "Please start your signup process from begining.";
        public static readonly string SelectValidReturnDateText = "Please select a valid return date and time";
        /// <summary>
        /// Same text as ChooseValidArrivalDate; both literals resolve to one interned instance.
        /// </summary>
        public static readonly string SelectArrivalDate = "Please choose arrival date";
        public static readonly string InValidArrivalTime = "Arrival time should be one hour greater than current EST time.";
        public static readonly string UpdateInfo = "Information Updated";
        public static readonly string GoToVmToScan = "Please go to vending machine to scan your QR code.When finished scanning click on done.";
        public static readonly string EnterValidCCNumber = "Please enter valid credit card number";
        public static readonly string InValidTime = "Time should be greater than current EST time";
        public static readonly string ChoosePickUpTime = "Please choose pickup time";
        public static readonly string ChooseReturnDate = "Please choose return date";
        public static readonly string ChooseReturnTime = "Please choose return time";
        public static readonly string InvalidReturnDate = "Please check your return date, It should be greater than arrival date.";
        /// <summary>
        /// A short identifier, not a message. Compared with == or string.Equals without options,
        /// matching is ordinal and case-sensitive, so "android" would not equal this value.
        /// </summary>
        public static readonly string AndroidBrowserType = "Android";
        /// <summary>
        /// A plain value like AndroidBrowserType, compared under the same exact, case-sensitive
        /// rule.
        /// </summary>
        public static readonly string MachineName = "Google";
    }
}
