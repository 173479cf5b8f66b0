/*
 * Supplies integer resource ids as constants in the same nested classes of the partial Resource
 * class, so code such as Resource.Id.toolbar or Resource.Menu.appbar_save_menu compiles against
 * these values. Every nested class is partial too, so these members join the generated designer's,
 * and a name declared in both places fails to compile. The type byte is fixed for each nested
 * class: 06 Color, 08 Drawable, 0a Id, 0d Layout, 0e Menu, 11 String, 13 Style. As const fields,
 * the values are copied into callers at compile time, so a changed number takes effect only where
 * the calling code is rebuilt.
 */
namespace VTP.Droid
{
    // Resource ids the code and the layouts use that Resource.designer.cs lacks; same 0x7fTTNNNN scheme, no value repeated.
    public partial class Resource
    {
        public partial class Color
        {
            /// <summary>
            /// Color has a single entry, so it takes entry 0000 of type 06, and the next color
            /// would be 0x7f060001.
            /// </summary>
            public const int colorPinkishRedHotPink = 0x7f060000;
        }

        public partial class Drawable
        {
            /// <summary>
            /// Drawables run from 0000 to 0022 with no gaps, sorted by name. A new drawable is best
            /// appended as 0x7f080023, since inserting it in name order would shift every later
            /// number, and those constants are copied into callers.
            /// </summary>
            public const int amex_icon = 0x7f080000;
            public const int background_corner_radius_green_border = 0x7f080001;
            public const int border = 0x7f080002;
            public const int border_error = 0x7f080003;
            public const int border_on_signal = 0x7f080004;
            public const int btn_voucher = 0x7f080005;
            public const int btn_voucher_enable = 0x7f080006;
            public const int btn_voucher_error = 0x7f080007;
            public const int cardamex = 0x7f080008;
            public const int carddiscover = 0x7f080009;
            public const int cardmasterCard = 0x7f08000a;
            public const int cardsnew = 0x7f08000b;
            public const int cardvisa = 0x7f08000c;
            public const int cc = 0x7f08000d;
            public const int discover1 = 0x7f08000e;
            public const int edit_box = 0x7f08000f;
            public const int edit_box_red = 0x7f080010;
            public const int edit_text_border_blue_background_green = 0x7f080011;
            public const int edit_text_border_red_background_green = 0x7f080012;
            public const int editboxroundedcorners = 0x7f080013;
            public const int et_bg = 0x7f080014;
            public const int et_error_bg = 0x7f080015;
            public const int et_focused_bg = 0x7f080016;
            public const int exclamation = 0x7f080017;
            public const int focused_edit_box = 0x7f080018;
            public const int icon_alert_low = 0x7f080019;
            public const int icon_error = 0x7f08001a;
            public const int iconerror = 0x7f08001b;
            public const int mastercard1 = 0x7f08001c;
            public const int personalerror = 0x7f08001d;
            public const int rededitbox = 0x7f08001e;
            public const int round_error_white_36 = 0x7f08001f;
            public const int transparenteditbox = 0x7f080020;
            public const int uiexclamation = 0x7f080021;
            public const int visa_icon1 = 0x7f080022;
        }

        public partial class Id
        {
            public const int account_name_text_view = 0x7f0a0000;
            /// <summary>
            /// SettingActivity passes account_page to ReturnToTab as the tab to return to, so this
            /// value travels as the TOFRAGMENT extra of the result intent.
            /// </summary>
            public const int account_page = 0x7f0a0001;
            public const int accountNumberLayout = 0x7f0a0002;
            /// <summary>
            /// AccountEditActivity calls OnSave only when the selected menu item's id equals this
            /// value.
            /// </summary>
            public const int action_update = 0x7f0a0003;
            public const int activity_page = 0x7f0a0004;
            public const int ActivityAmountTextView1 = 0x7f0a0005;
            public const int ActivityDateTextView1 = 0x7f0a0006;
            public const int ActivityDetailTextView1 = 0x7f0a0007;
            public const int agreementCheckbox = 0x7f0a0008;
            public const int alertbadge = 0x7f0a0009;
            public const int alertDateText = 0x7f0a000a;
            public const int alertDetailText = 0x7f0a000b;
            public const int alertHeaderText = 0x7f0a000c;
            public const int alertTypeImage = 0x7f0a000d;
            public const int arrivalDateEditText = 0x7f0a000e;
            public const int autoSearchSwitch = 0x7f0a000f;
            public const int back_button = 0x7f0a0010;
            public const int bottom_navigation = 0x7f0a0011;
            public const int cardType = 0x7f0a0012;
            public const int ccInfoEditText = 0x7f0a0013;
            public const int ccMonthText = 0x7f0a0014;
            public const int ccNumberEditText = 0x7f0a0015;
            public const int ccNumberText = 0x7f0a0016;
            public const int ccYearText = 0x7f0a0017;
            public const int changeCredentialsLinearLayout = 0x7f0a0018;
            public const int closeButton = 0x7f0a0019;
            public const int confirmCredentialEditText = 0x7f0a001a;
            public const int confirmCredentialText = 0x7f0a001b;
            public const int contactInfoLayout = 0x7f0a001c;
            public const int contactUsLayout = 0x7f0a001d;
            public const int ContInfoAddress2EditText = 0x7f0a001e;
            public const int ContInfoAddress2Text = 0x7f0a001f;
            public const int ContInfoAddressEditText = 0x7f0a0020;
            public const int ContInfoAddressText = 0x7f0a0021;
            public const int ContInfoCityEditText = 0x7f0a0022;
            public const int ContInfoCityText = 0x7f0a0023;
            public const int ContInfoCountryText = 0x7f0a0024;
            public const int ContInfoPhoneNumberEditText = 0x7f0a0025;
            public const int ContInfoPhoneText = 0x7f0a0026;
            public const int ContInfoProvinceText = 0x7f0a0027;
            public const int ContInfoZipCodeditText = 0x7f0a0028;
            public const int ContInfoZipCodeText = 0x7f0a0029;
            public const int continueButton = 0x7f0a002a;
            public const int continueContactButton = 0x7f0a002b;
            public const int countryPhoneCodeSpinner = 0x7f0a002c;
            public const int countrySpinner = 0x7f0a002d;
            public const int createReservationButton = 0x7f0a002e;
            public const int credentailEditText = 0x7f0a002f;
            public const int credentailsContinueButton = 0x7f0a0030;
            public const int credentailText = 0x7f0a0031;
            public const int customer_name_textview = 0x7f0a0032;
            public const int doneAction = 0x7f0a0033;
            public const int doneButton = 0x7f0a0034;
            public const int dynamicTitleTextView = 0x7f0a0035;
            public const int EmailEditText = 0x7f0a0036;
            /// <summary>
            /// emailEditText (0037) and EmailEditText (0036) differ only in case. C# keeps them as
            /// separate constants, so a lookup with the other spelling uses a different number.
            /// </summary>
            public const int emailEditText = 0x7f0a0037;
            public const int emailField = 0x7f0a0038;
            public const int EmailText = 0x7f0a0039;
            public const int emailText = 0x7f0a003a;
            public const int enterCCInfoText = 0x7f0a003b;
            public const int EstimatedBalance = 0x7f0a003c;
            public const int expMonthEditText = 0x7f0a003d;
            public const int expYearEditText = 0x7f0a003e;
            public const int faq_layout = 0x7f0a003f;
            public const int finger_print_authentication = 0x7f0a0040;
            public const int FirstNameEditText = 0x7f0a0041;
            public const int FirstNameText = 0x7f0a0042;
            public const int forgotCredentialsLinearLayout = 0x7f0a0043;
            public const int forgotPassLinearLayout = 0x7f0a0044;
            public const int forgotPasswordEmailEditText = 0x7f0a0045;
            public const int forgotUsernameLinearLayout = 0x7f0a0046;
            public const int getStartedButton = 0x7f0a0047;
            public const int GoogleSignInButton = 0x7f0a0048;
            public const int header_textview = 0x7f0a0049;
            public const int help_page = 0x7f0a004a;
            public const int home_page = 0x7f0a004b;
            public const int howItWorksButton = 0x7f0a004c;
            public const int HTP_number_textview = 0x7f0a004d;
            public const int idCredentialEditText = 0x7f0a004e;
            public const int imageDropBoxLocationView = 0x7f0a004f;
            public const int img_card = 0x7f0a0050;
            public const int img_notification = 0x7f0a0051;
            public const int input_cc_number = 0x7f0a0052;
            public const int input_exp_month = 0x7f0a0053;
            public const int input_exp_year = 0x7f0a0054;
            public const int LastNameEditText = 0x7f0a0055;
            public const int LastNameText = 0x7f0a0056;
            public const int leave_us_feedback_layout = 0x7f0a0057;
            public const int log_out_button = 0x7f0a0058;
            public const int main_content = 0x7f0a0059;
            public const int manualEntryCode = 0x7f0a005a;
            public const int menu_save_home = 0x7f0a005b;
            public const int menu_update = 0x7f0a005c;
            public const int messageText = 0x7f0a005d;
            /// <summary>
            /// Entry 005e is unused, because messageText holds 005d and newCredentialsEditText
            /// holds 005f, so 0x7f0a005e is free for a new id without a repeat.
            /// </summary>
            public const int newCredentialsEditText = 0x7f0a005f;
            public const int noChargeTillPickUpText = 0x7f0a0060;
            public const int noVtpTagText = 0x7f0a0061;
            public const int okButton = 0x7f0a0062;
            public const int paymentInfoLayout = 0x7f0a0063;
            public const int paymentInfoText = 0x7f0a0064;
            public const int pickUpTimeEditText = 0x7f0a0065;
            public const int privacy_policy_layout = 0x7f0a0066;
            public const int profile_toolBar = 0x7f0a0067;
            public const int regPlate_textview = 0x7f0a0068;
            public const int rentalSpinner = 0x7f0a0069;
            public const int reservationNumberField = 0x7f0a006a;
            public const int reservationNumberText = 0x7f0a006b;
            public const int reservationSearchHelp = 0x7f0a006c;
            public const int Return_date_textview = 0x7f0a006d;
            public const int returnDateEditText = 0x7f0a006e;
            public const int returnTimeEditText = 0x7f0a006f;
            public const int scanTransponderButton = 0x7f0a0070;
            public const int searchButton = 0x7f0a0071;
            public const int searchPreviousReservationsLinearLayout = 0x7f0a0072;
            public const int settingsLayout = 0x7f0a0073;
            public const int signInButton = 0x7f0a0074;
            public const int SignUpContinueButton = 0x7f0a0075;
            public const int startNewTripBtn = 0x7f0a0076;
            public const int stateLinearLayout = 0x7f0a0077;
            public const int stateSpinner = 0x7f0a0078;
            public const int submitButton = 0x7f0a0079;
            public const int swipeRefresher = 0x7f0a007a;
            public const int SyberiaUserAgreementLink = 0x7f0a007b;
            public const int terms_conditions_layout = 0x7f0a007c;
            public const int textNoActivityAvailable = 0x7f0a007d;
            public const int title = 0x7f0a007e;
            public const int title_textview = 0x7f0a007f;
            /// <summary>
            /// ShowWithUp looks up the view with this id and hands it to SetSupportActionBar before
            /// enabling Up.
            /// </summary>
            public const int toolbar = 0x7f0a0080;
            public const int toolbar_title = 0x7f0a0081;
            public const int toolbarText = 0x7f0a0082;
            public const int ToolBarWithBackNavigation = 0x7f0a0083;
            public const int transactionList = 0x7f0a0084;
            public const int transponderNumberEditText = 0x7f0a0085;
            public const int tripInfoContinueButton = 0x7f0a0086;
            public const int tripInfoLayout = 0x7f0a0087;
            public const int TripStatus = 0x7f0a0088;
            public const int TripStatusDesc = 0x7f0a0089;
            public const int txt_cc_number = 0x7f0a008a;
            public const int txt_exp_month = 0x7f0a008b;
            public const int txt_exp_year = 0x7f0a008c;
            public const int UpdateTripButton = 0x7f0a008d;
            public const int user_agreement_layout = 0x7f0a008e;
            public const int UserAgreementCheckBox = 0x7f0a008f;
            public const int username_and_password = 0x7f0a0090;
            public const int usernameEditText = 0x7f0a0091;
            public const int usernameText = 0x7f0a0092;
            public const int versionNumberText = 0x7f0a0093;
            public const int viewPager = 0x7f0a0094;
            public const int visitors_toll_pass_location = 0x7f0a0095;
            public const int vtp_faqs_about_syberia = 0x7f0a0096;
            /// <summary>
            /// After the 0000 to 0096 run, Id numbers jump to separate blocks based at 0500, 0600,
            /// 0700, 0800, 0900 and 0a00. Each block counts up from its own base, so it can grow
            /// without meeting the next block until it holds 0x100 entries.
            /// </summary>
            public const int pageIndicator = 0x7f0a0500;
            /// <summary>
            /// The 0700 block runs without gaps through rountine_maintenance_text at 0706, so its
            /// next free number is 0x7f0a0707.
            /// </summary>
            public const int passwordEditText = 0x7f0a0700;
            public const int rememberMeCheckBox = 0x7f0a0701;
            public const int troubleLoginText = 0x7f0a0702;
            public const int alertsList = 0x7f0a0703;
            public const int noAlertsText = 0x7f0a0704;
            public const int expected_return_text = 0x7f0a0705;
            public const int rountine_maintenance_text = 0x7f0a0706;
            /// <summary>
            /// The 0800 block ends with webView at 0805. settingSwitch at 0804 is the switch
            /// SettingActivity looks up and whose state it saves under its Key.
            /// </summary>
            public const int licensePlateEditText = 0x7f0a0800;
            public const int licenseStateSpinner = 0x7f0a0801;
            public const int changeUsernameLayout = 0x7f0a0802;
            public const int changePasswordLayout = 0x7f0a0803;
            public const int settingSwitch = 0x7f0a0804;
            public const int webView = 0x7f0a0805;
            /// <summary>
            /// The 0900 block holds entries 0900 to 0903.
            /// </summary>
            public const int pickupMapLayout = 0x7f0a0900;
            public const int dropBoxMapLayout = 0x7f0a0901;
            public const int dropBoxLocationText = 0x7f0a0902;
            public const int callCustomerServiceButton = 0x7f0a0903;
            /// <summary>
            /// fingerprintSignInButton alone fills the 0a00 block, so its value reads as type 0a,
            /// entry 0a00.
            /// </summary>
            public const int fingerprintSignInButton = 0x7f0a0a00;
            /// <summary>
            /// The 0600 block comes last in the file but lies between the 0500 and 0700 blocks in
            /// value. Source order has no effect; only that no value repeats. It holds 0600 through
            /// 0606.
            /// </summary>
            public const int pickupMapText = 0x7f0a0600;
            public const int scanQrCodeButton = 0x7f0a0601;
            public const int enterHangTagText = 0x7f0a0602;
            public const int troubleScanningText = 0x7f0a0603;
            public const int notificationContainer = 0x7f0a0604;
            public const int enableNotificationButton = 0x7f0a0605;
            public const int noThanksButton = 0x7f0a0606;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layouts begin at entry 0092, not 0000, and run without gaps through 00ab, so the
            /// next free layout number is 0x7f0d00ac.
            /// </summary>
            public const int ActionHomeFragment = 0x7f0d0092;
            public const int activity_forgot_pass = 0x7f0d0093;
            public const int activity_update_payment_info_screen = 0x7f0d0094;
            public const int ActivityFragment = 0x7f0d0095;
            public const int activityTripInfo = 0x7f0d0096;
            public const int AddPaymentInfoLayout = 0x7f0d0097;
            public const int AlertListRowItem = 0x7f0d0098;
            public const int ContactInfoScreenLayout = 0x7f0d0099;
            public const int footer_screen_five = 0x7f0d009a;
            public const int footer_screen_four = 0x7f0d009b;
            public const int footer_screen_one = 0x7f0d009c;
            public const int footer_screen_three = 0x7f0d009d;
            public const int footer_screen_two = 0x7f0d009e;
            public const int fragment_trip_history = 0x7f0d009f;
            public const int LayoutBottomNav = 0x7f0d00a0;
            public const int LayoutPasswordDetails = 0x7f0d00a1;
            public const int LayoutRegistrationComplete = 0x7f0d00a2;
            public const int LoadingPage = 0x7f0d00a3;
            public const int maui_sign_up_screen = 0x7f0d00a4;
            public const int NonActionHomeFragment = 0x7f0d00a5;
            public const int notification_template = 0x7f0d00a6;
            public const int password_layout = 0x7f0d00a7;
            public const int RentalAgencyReminder = 0x7f0d00a8;
            public const int ReservationSearch = 0x7f0d00a9;
            public const int ReservationSearchHelp = 0x7f0d00aa;
            public const int trouble_scanning = 0x7f0d00ab;
        }

        public partial class Menu
        {
            /// <summary>
            /// Menus take 0006 to 0009. appbar_save_menu is the menu AccountEditActivity inflates,
            /// and its Update item is matched against Id.action_update.
            /// </summary>
            public const int appbar_save_menu = 0x7f0e0006;
            public const int menu_done = 0x7f0e0007;
            public const int save_menu_item = 0x7f0e0008;
            public const int UpdatePaymentOption = 0x7f0e0009;
        }

        public partial class String
        {
            /// <summary>
            /// These three strings, at 0158 to 015a, are the only String entries here, so a new one
            /// would take 0x7f11015b.
            /// </summary>
            public const int error_fingerprint_hardware_not_present = 0x7f110158;
            public const int error_keyguard_not_secure = 0x7f110159;
            public const int error_no_fingerprints_registered = 0x7f11015a;
        }

        public partial class Style
        {
            /// <summary>
            /// Android style names with dots appear in Resource with underscores, so
            /// Theme_AppCompat_Light_Dialog_Alert stands for the style
            /// Theme.AppCompat.Light.Dialog.Alert.
            /// </summary>
            public const int MyDialogTheme = 0x7f130000;
            public const int Theme_AppCompat_Light_Dialog_Alert = 0x7f130001;
        }
    }
}
