#pragma warning disable 1591

namespace VTP.Droid {
	
	
	/// <summary>Auto-generated resource identifier container</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.99")]
	public partial class Resource {
		
		/// <summary>Auto-generated resource identifier container</summary>
		public partial class Layout {
			
			// aapt resource value: 0x7f0d0000
			public const int abc_action_bar_title_item = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int abc_action_bar_up_container = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int abc_action_menu_item_layout = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int abc_action_menu_layout = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int abc_action_mode_bar = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int abc_action_mode_close_item_material = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int abc_activity_chooser_view = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int abc_alert_dialog_material = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int abc_alert_dialog_title_material = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int abc_dialog_title_material = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int abc_expanded_menu_layout = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int abc_list_menu_item_icon = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int abc_list_menu_item_layout = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int abc_list_menu_item_radio = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int abc_popup_menu_item_layout = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int abc_screen_content_include = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int abc_screen_simple = 2131558421;
			
			// aapt resource value: 0x7f0d0016
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int abc_screen_toolbar = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int abc_search_view = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int abc_select_dialog_material = 2131558426;
			
			// aapt resource value: 0x7f0d001b
			public const int abc_tooltip = 2131558427;
			
			// aapt resource value: 0x7f0d001c
			public const int activity_about = 2131558428;
			
			// aapt resource value: 0x7f0d001d
			public const int activity_addpaymentinfo = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int activity_alerts_rowview = 2131558430;
			
			// aapt resource value: 0x7f0d001f
			public const int activity_bottom_nav = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int activity_change_password = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int activity_change_username = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int activity_contactinfo_screen = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int activity_contactus = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int activity_forgot_password = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int activity_forgot_username = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int activity_hangtag_remainder = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int activity_hangtagRemainder = 2131558439;
			
			// aapt resource value: 0x7f0d0028
			public const int activity_loadingpage = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int activity_locate_screen = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int activity_locate_vtp_location = 2131558442;
			
			// aapt resource value: 0x7f0d002b
			public const int activity_login_help = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int activity_main = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int activity_maintenancemode = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int activity_notificationRemainder = 2131558446;
			
			// aapt resource value: 0x7f0d002f
			public const int activity_passwordinfo = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int activity_permissions = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int activity_pushnotifications = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int activity_registration_complete_screen = 2131558450;
			
			// aapt resource value: 0x7f0d0033
			public const int activity_rentalagency_remainder = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int activity_reservation_confirmed = 2131558452;
			
			// aapt resource value: 0x7f0d0035
			public const int activity_reservation_search = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int activity_scan_qrcode = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int activity_scanqr_layout = 2131558455;
			
			// aapt resource value: 0x7f0d0038
			public const int activity_signin_screen = 2131558456;
			
			// aapt resource value: 0x7f0d0039
			public const int activity_signup_screen = 2131558457;
			
			// aapt resource value: 0x7f0d003a
			public const int activity_tripinfo_screen = 2131558458;
			
			// aapt resource value: 0x7f0d003b
			public const int activity_updatecontactinfo_screen = 2131558459;
			
			// aapt resource value: 0x7f0d003c
			public const int activity_updatepaymentinfo_screen = 2131558460;
			
			// aapt resource value: 0x7f0d003d
			public const int activity_updatetripinfo_screen = 2131558461;
			
			// aapt resource value: 0x7f0d003e
			public const int activity_username_password = 2131558462;
			
			// aapt resource value: 0x7f0d003f
			public const int activity_verify_transponder = 2131558463;
			
			// aapt resource value: 0x7f0d0040
			public const int activity_webview = 2131558464;
			
			// aapt resource value: 0x7f0d0041
			public const int activity_welcome = 2131558465;
			
			// aapt resource value: 0x7f0d0042
			public const int activity_welcome_screen = 2131558466;
			
			// aapt resource value: 0x7f0d0043
			public const int activity_welcomepage = 2131558467;
			
			// aapt resource value: 0x7f0d0044
			public const int BottomTabLayout = 2131558468;
			
			// aapt resource value: 0x7f0d0045
			public const int browser_actions_context_menu_page = 2131558469;
			
			// aapt resource value: 0x7f0d0046
			public const int browser_actions_context_menu_row = 2131558470;
			
			// aapt resource value: 0x7f0d0047
			public const int create_account_slidefive = 2131558471;
			
			// aapt resource value: 0x7f0d0048
			public const int create_account_slidefour = 2131558472;
			
			// aapt resource value: 0x7f0d0049
			public const int create_account_slideone = 2131558473;
			
			// aapt resource value: 0x7f0d004a
			public const int create_account_slidethree = 2131558474;
			
			// aapt resource value: 0x7f0d004b
			public const int create_account_slidetwo = 2131558475;
			
			// aapt resource value: 0x7f0d004c
			public const int custom_dialog = 2131558476;
			
			// aapt resource value: 0x7f0d004d
			public const int design_bottom_navigation_item = 2131558477;
			
			// aapt resource value: 0x7f0d004e
			public const int design_bottom_sheet_dialog = 2131558478;
			
			// aapt resource value: 0x7f0d004f
			public const int design_layout_snackbar = 2131558479;
			
			// aapt resource value: 0x7f0d0050
			public const int design_layout_snackbar_include = 2131558480;
			
			// aapt resource value: 0x7f0d0051
			public const int design_layout_tab_icon = 2131558481;
			
			// aapt resource value: 0x7f0d0052
			public const int design_layout_tab_text = 2131558482;
			
			// aapt resource value: 0x7f0d0053
			public const int design_menu_item_action_area = 2131558483;
			
			// aapt resource value: 0x7f0d0054
			public const int design_navigation_item = 2131558484;
			
			// aapt resource value: 0x7f0d0055
			public const int design_navigation_item_header = 2131558485;
			
			// aapt resource value: 0x7f0d0056
			public const int design_navigation_item_separator = 2131558486;
			
			// aapt resource value: 0x7f0d0057
			public const int design_navigation_item_subheader = 2131558487;
			
			// aapt resource value: 0x7f0d0058
			public const int design_navigation_menu = 2131558488;
			
			// aapt resource value: 0x7f0d0059
			public const int design_navigation_menu_item = 2131558489;
			
			// aapt resource value: 0x7f0d005a
			public const int design_text_input_password_icon = 2131558490;
			
			// aapt resource value: 0x7f0d005b
			public const int dialog_scanning_for_fingerprint = 2131558491;
			
			// aapt resource value: 0x7f0d005c
			public const int FallbackTabbarDoNotUse = 2131558492;
			
			// aapt resource value: 0x7f0d005d
			public const int FallbackToolbarDoNotUse = 2131558493;
			
			// aapt resource value: 0x7f0d005e
			public const int fingerprint_dialog_layout = 2131558494;
			
			// aapt resource value: 0x7f0d005f
			public const int FlyoutContent = 2131558495;
			
			// aapt resource value: 0x7f0d0060
			public const int fragment_account = 2131558496;
			
			// aapt resource value: 0x7f0d0061
			public const int fragment_activity = 2131558497;
			
			// aapt resource value: 0x7f0d0062
			public const int fragment_help = 2131558498;
			
			// aapt resource value: 0x7f0d0063
			public const int fragment_home = 2131558499;
			
			// aapt resource value: 0x7f0d0064
			public const int fragment_home_endtrip = 2131558500;
			
			// aapt resource value: 0x7f0d0065
			public const int fragment_home_inactive = 2131558501;
			
			// aapt resource value: 0x7f0d0066
			public const int fragment_notifications_remainder = 2131558502;
			
			// aapt resource value: 0x7f0d0067
			public const int fragment_trouble_scanning = 2131558503;
			
			// aapt resource value: 0x7f0d0068
			public const int ime_base_split_test_activity = 2131558504;
			
			// aapt resource value: 0x7f0d0069
			public const int ime_secondary_split_test_activity = 2131558505;
			
			// aapt resource value: 0x7f0d006a
			public const int InputDialogBox = 2131558506;
			
			// aapt resource value: 0x7f0d006b
			public const int loading = 2131558507;
			
			// aapt resource value: 0x7f0d006c
			public const int loadingimage = 2131558508;
			
			// aapt resource value: 0x7f0d006d
			public const int loadingprogress = 2131558509;
			
			// aapt resource value: 0x7f0d006e
			public const int MaintenanceMode = 2131558510;
			
			// aapt resource value: 0x7f0d006f
			public const int mtrl_layout_snackbar = 2131558511;
			
			// aapt resource value: 0x7f0d0070
			public const int mtrl_layout_snackbar_include = 2131558512;
			
			// aapt resource value: 0x7f0d0071
			public const int NfcReaderLayout = 2131558513;
			
			// aapt resource value: 0x7f0d0072
			public const int notification_action = 2131558514;
			
			// aapt resource value: 0x7f0d0073
			public const int notification_action_tombstone = 2131558515;
			
			// aapt resource value: 0x7f0d0074
			public const int notification_media_action = 2131558516;
			
			// aapt resource value: 0x7f0d0075
			public const int notification_media_cancel_action = 2131558517;
			
			// aapt resource value: 0x7f0d0076
			public const int notification_template_big_media = 2131558518;
			
			// aapt resource value: 0x7f0d0077
			public const int notification_template_big_media_custom = 2131558519;
			
			// aapt resource value: 0x7f0d0078
			public const int notification_template_big_media_narrow = 2131558520;
			
			// aapt resource value: 0x7f0d0079
			public const int notification_template_big_media_narrow_custom = 2131558521;
			
			// aapt resource value: 0x7f0d007a
			public const int notification_template_custom_big = 2131558522;
			
			// aapt resource value: 0x7f0d007b
			public const int notification_template_icon_group = 2131558523;
			
			// aapt resource value: 0x7f0d007c
			public const int notification_template_lines_media = 2131558524;
			
			// aapt resource value: 0x7f0d007d
			public const int notification_template_media = 2131558525;
			
			// aapt resource value: 0x7f0d007e
			public const int notification_template_media_custom = 2131558526;
			
			// aapt resource value: 0x7f0d007f
			public const int notification_template_part_chronometer = 2131558527;
			
			// aapt resource value: 0x7f0d0080
			public const int notification_template_part_time = 2131558528;
			
			// aapt resource value: 0x7f0d0081
			public const int QrCodeReaderLayout = 2131558529;
			
			// aapt resource value: 0x7f0d0082
			public const int ReservationSearchHelpLayout = 2131558530;
			
			// aapt resource value: 0x7f0d0083
			public const int RootLayout = 2131558531;
			
			// aapt resource value: 0x7f0d0084
			public const int select_dialog_item_material = 2131558532;
			
			// aapt resource value: 0x7f0d0085
			public const int select_dialog_multichoice_material = 2131558533;
			
			// aapt resource value: 0x7f0d0086
			public const int select_dialog_singlechoice_material = 2131558534;
			
			// aapt resource value: 0x7f0d0087
			public const int ShellContent = 2131558535;
			
			// aapt resource value: 0x7f0d0088
			public const int support_simple_spinner_dropdown_item = 2131558536;
			
			// aapt resource value: 0x7f0d0089
			public const int swipe_create_account = 2131558537;
			
			// aapt resource value: 0x7f0d008a
			public const int Tabbar = 2131558538;
			
			// aapt resource value: 0x7f0d008b
			public const int ToolBar = 2131558539;
			
			// aapt resource value: 0x7f0d008c
			public const int ToolBarWithUpdate = 2131558540;
			
			// aapt resource value: 0x7f0d008d
			public const int transaction_view_holder = 2131558541;
			
			// aapt resource value: 0x7f0d008e
			public const int view_alert = 2131558542;
			
			// aapt resource value: 0x7f0d008f
			public const int Vtp_webview = 2131558543;
			
			// aapt resource value: 0x7f0d0090
			public const int zxingscanneractivitylayout = 2131558544;
			
			// aapt resource value: 0x7f0d0091
			public const int zxingscannerfragmentlayout = 2131558545;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout() {}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int bottom_navigation_main = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int ClearCache = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int Done = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int LogOut = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int Save = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int update = 2131623941;

			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu() {}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f0f0000
			public const int ic_launcher = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int ic_launcher_foreground = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int ic_launcher_round = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int vtp_appIcon = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int vtp_appIconOriginal = 2131689476;

			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Mipmap() {}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f100000
			public const int firebase_common_keep = 2131755008;

			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw() {}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f110001
			public const int abc_action_bar_home_description = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int abc_action_bar_up_description = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int abc_action_menu_overflow_description = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int abc_action_mode_done = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int abc_activity_chooser_view_see_all = 2131820549;
			
			// aapt resource value: 0x7f110006
			public const int abc_activitychooserview_choose_application = 2131820550;
			
			// aapt resource value: 0x7f110007
			public const int abc_capital_off = 2131820551;
			
			// aapt resource value: 0x7f110008
			public const int abc_capital_on = 2131820552;
			
			// aapt resource value: 0x7f110009
			public const int abc_menu_alt_shortcut_label = 2131820553;
			
			// aapt resource value: 0x7f11000a
			public const int abc_menu_ctrl_shortcut_label = 2131820554;
			
			// aapt resource value: 0x7f11000b
			public const int abc_menu_delete_shortcut_label = 2131820555;
			
			// aapt resource value: 0x7f11000c
			public const int abc_menu_enter_shortcut_label = 2131820556;
			
			// aapt resource value: 0x7f11000d
			public const int abc_menu_function_shortcut_label = 2131820557;
			
			// aapt resource value: 0x7f11000e
			public const int abc_menu_meta_shortcut_label = 2131820558;
			
			// aapt resource value: 0x7f11000f
			public const int abc_menu_shift_shortcut_label = 2131820559;
			
			// aapt resource value: 0x7f110010
			public const int abc_menu_space_shortcut_label = 2131820560;
			
			// aapt resource value: 0x7f110011
			public const int abc_menu_sym_shortcut_label = 2131820561;
			
			// aapt resource value: 0x7f110012
			public const int abc_prepend_shortcut_label = 2131820562;
			
			// aapt resource value: 0x7f110013
			public const int abc_search_hint = 2131820563;
			
			// aapt resource value: 0x7f110014
			public const int abc_searchview_description_clear = 2131820564;
			
			// aapt resource value: 0x7f110015
			public const int abc_searchview_description_query = 2131820565;
			
			// aapt resource value: 0x7f110016
			public const int abc_searchview_description_search = 2131820566;
			
			// aapt resource value: 0x7f110017
			public const int abc_searchview_description_submit = 2131820567;
			
			// aapt resource value: 0x7f110018
			public const int abc_searchview_description_voice = 2131820568;
			
			// aapt resource value: 0x7f110019
			public const int abc_shareactionprovider_share_with = 2131820569;
			
			// aapt resource value: 0x7f11001a
			public const int abc_shareactionprovider_share_with_application = 2131820570;
			
			// aapt resource value: 0x7f11001b
			public const int abc_toolbar_collapse_description = 2131820571;
			
			// aapt resource value: 0x7f11001c
			public const int action_clear_cache = 2131820572;
			
			// aapt resource value: 0x7f11001d
			public const int action_done = 2131820573;
			
			// aapt resource value: 0x7f11001e
			public const int action_logout = 2131820574;
			
			// aapt resource value: 0x7f11001f
			public const int action_save = 2131820575;
			
			// aapt resource value: 0x7f110020
			public const int action_update = 2131820576;
			
			// aapt resource value: 0x7f110021
			public const int activeTripText = 2131820577;
			
			// aapt resource value: 0x7f110022
			public const int activity_fingeprintauthenticatoractivity_description = 2131820578;
			
			// aapt resource value: 0x7f110023
			public const int activity_fingeprintauthenticatoractivity_title = 2131820579;
			
			// aapt resource value: 0x7f110024
			public const int activity_fingerprintmanagerapiactivity_description = 2131820580;
			
			// aapt resource value: 0x7f110025
			public const int activity_fingerprintmanagerapiactivity_title = 2131820581;
			
			// aapt resource value: 0x7f110026
			public const int addReservationToCalendar = 2131820582;
			
			// aapt resource value: 0x7f110027
			public const int address_text = 2131820583;
			
			// aapt resource value: 0x7f110028
			public const int address_text_hint = 2131820584;
			
			// aapt resource value: 0x7f110029
			public const int address_two_hint = 2131820585;
			
			// aapt resource value: 0x7f11002a
			public const int address_two_text = 2131820586;
			
			// aapt resource value: 0x7f11002b
			public const int alertDestination = 2131820587;
			
			// aapt resource value: 0x7f11002c
			public const int alertId = 2131820588;
			
			// aapt resource value: 0x7f11002d
			public const int alertMessage = 2131820589;
			
			// aapt resource value: 0x7f11002e
			public const int alertTitle = 2131820590;
			
			// aapt resource value: 0x7f11002f
			public const int alert_day_text = 2131820591;
			
			// aapt resource value: 0x7f110030
			public const int alert_desc = 2131820592;
			
			// aapt resource value: 0x7f110031
			public const int alert_header_text = 2131820593;
			
			// aapt resource value: 0x7f110032
			public const int alerts_notfound_text = 2131820594;
			
			// aapt resource value: 0x7f110033
			public const int all_activity_text = 2131820595;
			
			// aapt resource value: 0x7f110034
			public const int androidx_startup = 2131820596;
			
			// aapt resource value: 0x7f110035
			public const int app_name = 2131820597;
			
			// aapt resource value: 0x7f110036
			public const int appbar_scrolling_view_behavior = 2131820598;
			
			// aapt resource value: 0x7f110037
			public const int arrival_date_text = 2131820599;
			
			// aapt resource value: 0x7f110038
			public const int authenticated_user_message = 2131820600;
			
			// aapt resource value: 0x7f110039
			public const int authentication_failed_message = 2131820601;
			
			// aapt resource value: 0x7f11003a
			public const int balanceShownText = 2131820602;
			
			// aapt resource value: 0x7f11003b
			public const int bottom_sheet_behavior = 2131820603;
			
			// aapt resource value: 0x7f11003c
			public const int business_text = 2131820604;
			
			// aapt resource value: 0x7f11003d
			public const int calenderRemainderText = 2131820605;
			
			// aapt resource value: 0x7f11003e
			public const int call_notification_answer_action = 2131820606;
			
			// aapt resource value: 0x7f11003f
			public const int call_notification_answer_video_action = 2131820607;
			
			// aapt resource value: 0x7f110040
			public const int call_notification_decline_action = 2131820608;
			
			// aapt resource value: 0x7f110041
			public const int call_notification_hang_up_action = 2131820609;
			
			// aapt resource value: 0x7f110042
			public const int call_notification_incoming_text = 2131820610;
			
			// aapt resource value: 0x7f110043
			public const int call_notification_ongoing_text = 2131820611;
			
			// aapt resource value: 0x7f110044
			public const int call_notification_screening_text = 2131820612;
			
			// aapt resource value: 0x7f110045
			public const int camera_access_text = 2131820613;
			
			// aapt resource value: 0x7f110046
			public const int camera_permission = 2131820614;
			
			// aapt resource value: 0x7f110047
			public const int camera_permission_desc = 2131820615;
			
			// aapt resource value: 0x7f110048
			public const int camera_permission_title = 2131820616;
			
			// aapt resource value: 0x7f110049
			public const int cancel = 2131820617;
			
			// aapt resource value: 0x7f11004a
			public const int car_rental_agencies = 2131820618;
			
			// aapt resource value: 0x7f11004b
			public const int cardNumberText = 2131820619;
			
			// aapt resource value: 0x7f11004c
			public const int ccNotChargedText = 2131820620;
			
			// aapt resource value: 0x7f11004d
			public const int character_counter_content_description = 2131820621;
			
			// aapt resource value: 0x7f11004e
			public const int character_counter_pattern = 2131820622;
			
			// aapt resource value: 0x7f11004f
			public const int city_hint = 2131820623;
			
			// aapt resource value: 0x7f110050
			public const int city_text = 2131820624;
			
			// aapt resource value: 0x7f110051
			public const int closeContinueText = 2131820625;
			
			// aapt resource value: 0x7f110052
			public const int closeText = 2131820626;
			
			// aapt resource value: 0x7f110053
			public const int common_google_play_services_enable_button = 2131820627;
			
			// aapt resource value: 0x7f110054
			public const int common_google_play_services_enable_text = 2131820628;
			
			// aapt resource value: 0x7f110055
			public const int common_google_play_services_enable_title = 2131820629;
			
			// aapt resource value: 0x7f110056
			public const int common_google_play_services_install_button = 2131820630;
			
			// aapt resource value: 0x7f110057
			public const int common_google_play_services_install_text = 2131820631;
			
			// aapt resource value: 0x7f110058
			public const int common_google_play_services_install_title = 2131820632;
			
			// aapt resource value: 0x7f110059
			public const int common_google_play_services_notification_channel_name = 2131820633;
			
			// aapt resource value: 0x7f11005a
			public const int common_google_play_services_notification_ticker = 2131820634;
			
			// aapt resource value: 0x7f11005b
			public const int common_google_play_services_unknown_issue = 2131820635;
			
			// aapt resource value: 0x7f11005c
			public const int common_google_play_services_unsupported_text = 2131820636;
			
			// aapt resource value: 0x7f11005d
			public const int common_google_play_services_update_button = 2131820637;
			
			// aapt resource value: 0x7f11005e
			public const int common_google_play_services_update_text = 2131820638;
			
			// aapt resource value: 0x7f11005f
			public const int common_google_play_services_update_title = 2131820639;
			
			// aapt resource value: 0x7f110060
			public const int common_google_play_services_updating_text = 2131820640;
			
			// aapt resource value: 0x7f110061
			public const int common_google_play_services_wear_update_text = 2131820641;
			
			// aapt resource value: 0x7f110062
			public const int common_open_on_phone = 2131820642;
			
			// aapt resource value: 0x7f110063
			public const int common_signin_button_text = 2131820643;
			
			// aapt resource value: 0x7f110064
			public const int common_signin_button_text_long = 2131820644;
			
			// aapt resource value: 0x7f110065
			public const int confirmPasswordText = 2131820645;
			
			// aapt resource value: 0x7f110066
			public const int confirm_device_credential_password = 2131820646;
			
			// aapt resource value: 0x7f110067
			public const int confirmationDesc = 2131820647;
			
			// aapt resource value: 0x7f110068
			public const int confirmationText = 2131820648;
			
			// aapt resource value: 0x7f110069
			public const int connect_text = 2131820649;
			
			// aapt resource value: 0x7f11006a
			public const int connect_vtp_text = 2131820650;
			
			// aapt resource value: 0x7f11006b
			public const int contactUsText = 2131820651;
			
			// aapt resource value: 0x7f11006c
			public const int contact_address_text = 2131820652;
			
			// aapt resource value: 0x7f11006d
			public const int contact_email_text = 2131820653;
			
			// aapt resource value: 0x7f11006e
			public const int contact_timings = 2131820654;
			
			// aapt resource value: 0x7f11006f
			public const int contact_tollpass_text = 2131820655;
			
			// aapt resource value: 0x7f110070
			public const int continue_text = 2131820656;
			
			// aapt resource value: 0x7f110071
			public const int copy_toast_msg = 2131820657;
			
			// aapt resource value: 0x7f110072
			public const int country_text = 2131820658;
			
			// aapt resource value: 0x7f110073
			public const int createAccountButtonStart = 2131820659;
			
			// aapt resource value: 0x7f110074
			public const int createAccountButtonStartLineFour = 2131820660;
			
			// aapt resource value: 0x7f110075
			public const int createAccountButtonStartLineThree = 2131820661;
			
			// aapt resource value: 0x7f110076
			public const int createAccountButtonStartLineTwo = 2131820662;
			
			// aapt resource value: 0x7f110077
			public const int createAccountHeader = 2131820663;
			
			// aapt resource value: 0x7f110078
			public const int create_account_text = 2131820664;
			
			// aapt resource value: 0x7f110079
			public const int customer_service_phonenumber = 2131820665;
			
			// aapt resource value: 0x7f11007a
			public const int customer_service_text = 2131820666;
			
			// aapt resource value: 0x7f11007b
			public const int default_error_msg = 2131820667;
			
			// aapt resource value: 0x7f11007c
			public const int default_web_client_id = 2131820668;
			
			// aapt resource value: 0x7f11007d
			public const int desc_google_icon = 2131820669;
			
			// aapt resource value: 0x7f11007e
			public const int disconnect = 2131820670;
			
			// aapt resource value: 0x7f11007f
			public const int donthave_vtp = 2131820671;
			
			// aapt resource value: 0x7f110080
			public const int dropof_time_text = 2131820672;
			
			// aapt resource value: 0x7f110081
			public const int dropoffVmLocation = 2131820673;
			
			// aapt resource value: 0x7f110082
			public const int editPaymentText = 2131820674;
			
			// aapt resource value: 0x7f110083
			public const int email_address_header = 2131820675;
			
			// aapt resource value: 0x7f110084
			public const int email_address_hint = 2131820676;
			
			// aapt resource value: 0x7f110085
			public const int email_header_text = 2131820677;
			
			// aapt resource value: 0x7f110086
			public const int enableNotification = 2131820678;
			
			// aapt resource value: 0x7f110087
			public const int enableNotificationText = 2131820679;
			
			// aapt resource value: 0x7f110088
			public const int enterCCDesc = 2131820680;
			
			// aapt resource value: 0x7f110089
			public const int enterCardNumberHint = 2131820681;
			
			// aapt resource value: 0x7f11008a
			public const int enterCodeDesc = 2131820682;
			
			// aapt resource value: 0x7f11008b
			public const int enterCodeText = 2131820683;
			
			// aapt resource value: 0x7f11008c
			public const int enter_barcode_desc = 2131820684;
			
			// aapt resource value: 0x7f11008d
			public const int enter_barcode_hint = 2131820685;
			
			// aapt resource value: 0x7f11008e
			public const int syberiaUserAgreement = 2131820686;
			
			// aapt resource value: 0x7f11008f
			public const int estimated_time_text = 2131820687;
			
			// aapt resource value: 0x7f110090
			public const int expMonthHint = 2131820688;
			
			// aapt resource value: 0x7f110091
			public const int expMonthText = 2131820689;
			
			// aapt resource value: 0x7f110092
			public const int expYearHint = 2131820690;
			
			// aapt resource value: 0x7f110093
			public const int expYeartext = 2131820691;
			
			// aapt resource value: 0x7f110094
			public const int expected_return_text = 2131820692;
			
			// aapt resource value: 0x7f110095
			public const int fab_transformation_scrim_behavior = 2131820693;
			
			// aapt resource value: 0x7f110096
			public const int fab_transformation_sheet_behavior = 2131820694;
			
			// aapt resource value: 0x7f110097
			public const int fallback_menu_item_copy_link = 2131820695;
			
			// aapt resource value: 0x7f110098
			public const int fallback_menu_item_open_in_browser = 2131820696;
			
			// aapt resource value: 0x7f110099
			public const int fallback_menu_item_share_link = 2131820697;
			
			// aapt resource value: 0x7f11009a
			public const int faster_signup = 2131820698;
			
			// aapt resource value: 0x7f11009b
			public const int fcm_fallback_notification_channel_label = 2131820699;
			
			// aapt resource value: 0x7f11009c
			public const int financial_trans_text = 2131820700;
			
			// aapt resource value: 0x7f11009d
			public const int fingerprint_description = 2131820701;
			
			// aapt resource value: 0x7f11009e
			public const int fingerprint_dialog_touch_sensor = 2131820702;
			
			// aapt resource value: 0x7f11009f
			public const int fingerprint_error_hw_not_available = 2131820703;
			
			// aapt resource value: 0x7f1100a0
			public const int fingerprint_error_hw_not_present = 2131820704;
			
			// aapt resource value: 0x7f1100a1
			public const int fingerprint_error_lockout = 2131820705;
			
			// aapt resource value: 0x7f1100a2
			public const int fingerprint_error_no_fingerprints = 2131820706;
			
			// aapt resource value: 0x7f1100a3
			public const int fingerprint_error_user_canceled = 2131820707;
			
			// aapt resource value: 0x7f1100a4
			public const int fingerprint_hint = 2131820708;
			
			// aapt resource value: 0x7f1100a5
			public const int fingerprint_not_recognized = 2131820709;
			
			// aapt resource value: 0x7f1100a6
			public const int fingerprint_success = 2131820710;
			
			// aapt resource value: 0x7f1100a7
			public const int first_name_text = 2131820711;
			
			// aapt resource value: 0x7f1100a8
			public const int forgot_password_text = 2131820712;
			
			// aapt resource value: 0x7f1100a9
			public const int forgot_username_text = 2131820713;
			
			// aapt resource value: 0x7f1100aa
			public const int frequentlyAskedQuestions = 2131820714;
			
			// aapt resource value: 0x7f1100ab
			public const int gcm_defaultSenderId = 2131820715;
			
			// aapt resource value: 0x7f1100ac
			public const int generic_error_no_device_credential = 2131820716;
			
			// aapt resource value: 0x7f1100ad
			public const int generic_error_no_keyguard = 2131820717;
			
			// aapt resource value: 0x7f1100ae
			public const int generic_error_user_canceled = 2131820718;
			
			// aapt resource value: 0x7f1100af
			public const int get_started_text = 2131820719;
			
			// aapt resource value: 0x7f1100b0
			public const int google_api_key = 2131820720;
			
			// aapt resource value: 0x7f1100b1
			public const int google_app_id = 2131820721;
			
			// aapt resource value: 0x7f1100b2
			public const int google_crash_reporting_api_key = 2131820722;
			
			// aapt resource value: 0x7f1100b3
			public const int google_storage_bucket = 2131820723;
			
			// aapt resource value: 0x7f1100b4
			public const int hangTagConnectedDesc = 2131820724;
			
			// aapt resource value: 0x7f1100b5
			public const int hangtagNumberText = 2131820725;
			
			// aapt resource value: 0x7f1100b6
			public const int hangtagText = 2131820726;
			
			// aapt resource value: 0x7f1100b7
			public const int hangtagTextDesc = 2131820727;
			
			// aapt resource value: 0x7f1100b8
			public const int hangtagTextDescLineOne = 2131820728;
			
			// aapt resource value: 0x7f1100b9
			public const int hangtag_desc = 2131820729;
			
			// aapt resource value: 0x7f1100ba
			public const int hangtag_desc_two = 2131820730;
			
			// aapt resource value: 0x7f1100bb
			public const int hangtag_header_text = 2131820731;
			
			// aapt resource value: 0x7f1100bc
			public const int have_account = 2131820732;
			
			// aapt resource value: 0x7f1100bd
			public const int havetransponder_text_button = 2131820733;
			
			// aapt resource value: 0x7f1100be
			public const int help_text = 2131820734;
			
			// aapt resource value: 0x7f1100bf
			public const int hide_bottom_view_on_scroll_behavior = 2131820735;
			
			// aapt resource value: 0x7f1100c0
			public const int howItWorksText = 2131820736;
			
			// aapt resource value: 0x7f1100c1
			public const int impRemainderText = 2131820737;
			
			// aapt resource value: 0x7f1100c2
			public const int impUpdates = 2131820738;
			
			// aapt resource value: 0x7f1100c3
			public const int keyguard_disabled = 2131820739;
			
			// aapt resource value: 0x7f1100c4
			public const int last_name_text = 2131820740;
			
			// aapt resource value: 0x7f1100c5
			public const int library_name = 2131820741;
			
			// aapt resource value: 0x7f1100c6
			public const int licensePlatePendingDesc = 2131820742;
			
			// aapt resource value: 0x7f1100c7
			public const int licensePlateText = 2131820743;
			
			// aapt resource value: 0x7f1100c8
			public const int license_hint = 2131820744;
			
			// aapt resource value: 0x7f1100c9
			public const int license_plate_header = 2131820745;
			
			// aapt resource value: 0x7f1100ca
			public const int license_plate_state = 2131820746;
			
			// aapt resource value: 0x7f1100cb
			public const int licenseplate_desc_text = 2131820747;
			
			// aapt resource value: 0x7f1100cc
			public const int licenseplate_header_text = 2131820748;
			
			// aapt resource value: 0x7f1100cd
			public const int loading = 2131820749;
			
			// aapt resource value: 0x7f1100ce
			public const int locateVmDesc = 2131820750;
			
			// aapt resource value: 0x7f1100cf
			public const int locateVtpText = 2131820751;
			
			// aapt resource value: 0x7f1100d0
			public const int locate_vm_descone = 2131820752;
			
			// aapt resource value: 0x7f1100d1
			public const int locate_vm_desctwo = 2131820753;
			
			// aapt resource value: 0x7f1100d2
			public const int locate_vm_header = 2131820754;
			
			// aapt resource value: 0x7f1100d3
			public const int missing_fingerprint_permissions = 2131820755;
			
			// aapt resource value: 0x7f1100d4
			public const int missing_fingerprint_scanner = 2131820756;
			
			// aapt resource value: 0x7f1100d5
			public const int mtrl_chip_close_icon_content_description = 2131820757;
			
			// aapt resource value: 0x7f1100d6
			public const int newTripToBegin = 2131820758;
			
			// aapt resource value: 0x7f1100d7
			public const int next_text = 2131820759;
			
			// aapt resource value: 0x7f1100d8
			public const int notificationText = 2131820760;
			
			// aapt resource value: 0x7f1100d9
			public const int notransponder_text_button = 2131820761;
			
			// aapt resource value: 0x7f1100da
			public const int ok = 2131820762;
			
			// aapt resource value: 0x7f1100db
			public const int ok_text = 2131820763;
			
			// aapt resource value: 0x7f1100dc
			public const int or_text = 2131820764;
			
			// aapt resource value: 0x7f1100dd
			public const int overflow_tab_title = 2131820765;
			
			// aapt resource value: 0x7f1100de
			public const int parking_trans_text = 2131820766;
			
			// aapt resource value: 0x7f1100df
			public const int passHangDesc = 2131820767;
			
			// aapt resource value: 0x7f1100e0
			public const int passwordDesc = 2131820768;
			
			// aapt resource value: 0x7f1100e1
			public const int passwordHint = 2131820769;
			
			// aapt resource value: 0x7f1100e2
			public const int passwordText = 2131820770;
			
			// aapt resource value: 0x7f1100e3
			public const int password_toggle_content_description = 2131820771;
			
			// aapt resource value: 0x7f1100e4
			public const int path_password_eye = 2131820772;
			
			// aapt resource value: 0x7f1100e5
			public const int path_password_eye_mask_strike_through = 2131820773;
			
			// aapt resource value: 0x7f1100e6
			public const int path_password_eye_mask_visible = 2131820774;
			
			// aapt resource value: 0x7f1100e7
			public const int path_password_strike_through = 2131820775;
			
			// aapt resource value: 0x7f1100e8
			public const int paymentPageDesc = 2131820776;
			
			// aapt resource value: 0x7f1100e9
			public const int paymentPageSecoundLineDesc = 2131820777;
			
			// aapt resource value: 0x7f1100ea
			public const int pedestrainTunnelText = 2131820778;
			
			// aapt resource value: 0x7f1100eb
			public const int pedestrainWalkwayText = 2131820779;
			
			// aapt resource value: 0x7f1100ec
			public const int phone_number_hint = 2131820780;
			
			// aapt resource value: 0x7f1100ed
			public const int phone_number_text = 2131820781;
			
			// aapt resource value: 0x7f1100ee
			public const int pickupVmLocation = 2131820782;
			
			// aapt resource value: 0x7f1100ef
			public const int pickup_header = 2131820783;
			
			// aapt resource value: 0x7f1100f0
			public const int pickup_time_header_text = 2131820784;
			
			// aapt resource value: 0x7f1100f1
			public const int placeSmartPhoneDesc = 2131820785;
			
			// aapt resource value: 0x7f1100f2
			public const int play_services_error_fmt = 2131820786;
			
			// aapt resource value: 0x7f1100f3
			public const int previously_header_text = 2131820787;
			
			// aapt resource value: 0x7f1100f4
			public const int privacy_policy_text = 2131820788;
			
			// aapt resource value: 0x7f1100f5
			public const int project_id = 2131820789;
			
			// aapt resource value: 0x7f1100f6
			public const int purchased_transpondertext = 2131820790;
			
			// aapt resource value: 0x7f1100f7
			public const int pushnotification_access_text = 2131820791;
			
			// aapt resource value: 0x7f1100f8
			public const int pushnotification_permission_desc = 2131820792;
			
			// aapt resource value: 0x7f1100f9
			public const int questions_text = 2131820793;
			
			// aapt resource value: 0x7f1100fa
			public const int questions_text_call = 2131820794;
			
			// aapt resource value: 0x7f1100fb
			public const int reason_for_travel = 2131820795;
			
			// aapt resource value: 0x7f1100fc
			public const int register_fingerprint = 2131820796;
			
			// aapt resource value: 0x7f1100fd
			public const int rental_agency_desc = 2131820797;
			
			// aapt resource value: 0x7f1100fe
			public const int rental_agency_text = 2131820798;
			
			// aapt resource value: 0x7f1100ff
			public const int rental_car_companytext = 2131820799;
			
			// aapt resource value: 0x7f110100
			public const int rental_car_hint = 2131820800;
			
			// aapt resource value: 0x7f110101
			public const int reservationDetailsText = 2131820801;
			
			// aapt resource value: 0x7f110102
			public const int reservationText = 2131820802;
			
			// aapt resource value: 0x7f110103
			public const int reservePassText = 2131820803;
			
			// aapt resource value: 0x7f110104
			public const int returnHangtagText = 2131820804;
			
			// aapt resource value: 0x7f110105
			public const int returnText = 2131820805;
			
			// aapt resource value: 0x7f110106
			public const int returnVehicleText = 2131820806;
			
			// aapt resource value: 0x7f110107
			public const int returnVehicleTextLineTwo = 2131820807;
			
			// aapt resource value: 0x7f110108
			public const int returnYourHangtagDescText = 2131820808;
			
			// aapt resource value: 0x7f110109
			public const int returnYourHangtagText = 2131820809;
			
			// aapt resource value: 0x7f11010a
			public const int return_date_desc = 2131820810;
			
			// aapt resource value: 0x7f11010b
			public const int return_date_hint = 2131820811;
			
			// aapt resource value: 0x7f11010c
			public const int return_date_text = 2131820812;
			
			// aapt resource value: 0x7f11010d
			public const int return_date_textdesc = 2131820813;
			
			// aapt resource value: 0x7f11010e
			public const int return_time_textdesc = 2131820814;
			
			// aapt resource value: 0x7f11010f
			public const int return_time_textdesc_updatepage = 2131820815;
			
			// aapt resource value: 0x7f110110
			public const int rountine_maintenance_text = 2131820816;
			
			// aapt resource value: 0x7f110111
			public const int saturday_contact_timings = 2131820817;
			
			// aapt resource value: 0x7f110112
			public const int savePaymentInfoText = 2131820818;
			
			// aapt resource value: 0x7f110113
			public const int savedPaymentInfoText = 2131820819;
			
			// aapt resource value: 0x7f110114
			public const int scanQrCodeDesc = 2131820820;
			
			// aapt resource value: 0x7f110115
			public const int scanQrCodeHangtagText = 2131820821;
			
			// aapt resource value: 0x7f110116
			public const int scanQrCodeText = 2131820822;
			
			// aapt resource value: 0x7f110117
			public const int scan_cancelled_by_user = 2131820823;
			
			// aapt resource value: 0x7f110118
			public const int scan_fingerprint_in_progress = 2131820824;
			
			// aapt resource value: 0x7f110119
			public const int scan_fingerprint_not_available = 2131820825;
			
			// aapt resource value: 0x7f11011a
			public const int scan_fingerprint_ready = 2131820826;
			
			// aapt resource value: 0x7f11011b
			public const int scan_fingerprint_start = 2131820827;
			
			// aapt resource value: 0x7f11011c
			public const int scan_fingerprint_stop = 2131820828;
			
			// aapt resource value: 0x7f11011d
			public const int scan_fingerprint_try_again = 2131820829;
			
			// aapt resource value: 0x7f11011e
			public const int scanqr_text = 2131820830;
			
			// aapt resource value: 0x7f11011f
			public const int search_menu_title = 2131820831;
			
			// aapt resource value: 0x7f110120
			public const int search_previous_text = 2131820832;
			
			// aapt resource value: 0x7f110121
			public const int secure_lock_not_setup = 2131820833;
			
			// aapt resource value: 0x7f110122
			public const int selectCreateAccountText = 2131820834;
			
			// aapt resource value: 0x7f110123
			public const int select_country = 2131820835;
			
			// aapt resource value: 0x7f110124
			public const int select_time_hint = 2131820836;
			
			// aapt resource value: 0x7f110125
			public const int sign_in = 2131820837;
			
			// aapt resource value: 0x7f110126
			public const int sign_in_text = 2131820838;
			
			// aapt resource value: 0x7f110127
			public const int sign_out = 2131820839;
			
			// aapt resource value: 0x7f110128
			public const int signed_in_fmt = 2131820840;
			
			// aapt resource value: 0x7f110129
			public const int signed_out = 2131820841;
			
			// aapt resource value: 0x7f11012a
			public const int signin_desc = 2131820842;
			
			// aapt resource value: 0x7f11012b
			public const int signin_text = 2131820843;
			
			// aapt resource value: 0x7f11012c
			public const int signin_username_text = 2131820844;
			
			// aapt resource value: 0x7f11012d
			public const int signing_in = 2131820845;
			
			// aapt resource value: 0x7f11012e
			public const int skipText = 2131820846;
			
			// aapt resource value: 0x7f11012f
			public const int skip_fee_text = 2131820847;
			
			// aapt resource value: 0x7f110130
			public const int startNewTripText = 2131820848;
			
			// aapt resource value: 0x7f110131
			public const int state_header = 2131820849;
			
			// aapt resource value: 0x7f110132
			public const int state_hint = 2131820850;
			
			// aapt resource value: 0x7f110133
			public const int status_bar_notification_info_overflow = 2131820851;
			
			// aapt resource value: 0x7f110134
			public const int stepFourText = 2131820852;
			
			// aapt resource value: 0x7f110135
			public const int stepThreeText = 2131820853;
			
			// aapt resource value: 0x7f110136
			public const int stepTwoText = 2131820854;
			
			// aapt resource value: 0x7f110137
			public const int submitPaymentButton = 2131820855;
			
			// aapt resource value: 0x7f110138
			public const int swipeInfoText = 2131820856;
			
			// aapt resource value: 0x7f110139
			public const int switch_desc = 2131820857;
			
			// aapt resource value: 0x7f11013a
			public const int switching_vehicle_desc = 2131820858;
			
			// aapt resource value: 0x7f11013b
			public const int thankYouText = 2131820859;
			
			// aapt resource value: 0x7f11013c
			public const int title_activity_webview = 2131820860;
			
			// aapt resource value: 0x7f11013d
			public const int title_text = 2131820861;
			
			// aapt resource value: 0x7f11013e
			public const int toll_trans_text = 2131820862;
			
			// aapt resource value: 0x7f11013f
			public const int tripEndedText = 2131820863;
			
			// aapt resource value: 0x7f110140
			public const int troubleScanningText = 2131820864;
			
			// aapt resource value: 0x7f110141
			public const int trouble_login_text = 2131820865;
			
			// aapt resource value: 0x7f110142
			public const int updateReservationText = 2131820866;
			
			// aapt resource value: 0x7f110143
			public const int updateTripText = 2131820867;
			
			// aapt resource value: 0x7f110144
			public const int user_agreement_text = 2131820868;
			
			// aapt resource value: 0x7f110145
			public const int usernameHint = 2131820869;
			
			// aapt resource value: 0x7f110146
			public const int username_header = 2131820870;
			
			// aapt resource value: 0x7f110147
			public const int username_hint = 2131820871;
			
			// aapt resource value: 0x7f110148
			public const int valid_email_message = 2131820872;
			
			// aapt resource value: 0x7f110149
			public const int valid_firstname_message = 2131820873;
			
			// aapt resource value: 0x7f11014a
			public const int valid_lastname_message = 2131820874;
			
			// aapt resource value: 0x7f11014b
			public const int vendingMachineLocation = 2131820875;
			
			// aapt resource value: 0x7f11014c
			public const int viewmap_text = 2131820876;
			
			// aapt resource value: 0x7f11014d
			public const int vmInstructions = 2131820877;
			
			// aapt resource value: 0x7f11014e
			public const int vtp_desc = 2131820878;
			
			// aapt resource value: 0x7f11014f
			public const int welcome_text = 2131820879;
			
			// aapt resource value: 0x7f110150
			public const int welcome_text_desc = 2131820880;
			
			// aapt resource value: 0x7f110151
			public const int welcomeback_text = 2131820881;
			
			// aapt resource value: 0x7f110152
			public const int welcomepage_desc = 2131820882;
			
			// aapt resource value: 0x7f110153
			public const int whatsNextDesc = 2131820883;
			
			// aapt resource value: 0x7f110154
			public const int whatsNextText = 2131820884;
			
			// aapt resource value: 0x7f110155
			public const int willbe_back_text = 2131820885;
			
			// aapt resource value: 0x7f110156
			public const int zipcode_hint = 2131820886;
			
			// aapt resource value: 0x7f110157
			public const int zipcode_text = 2131820887;
			
			// aapt resource value: 0x7f110000
			public const int SignupWithEmailText = 2131820544;

			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String() {}
		}
	}
}
#pragma warning restore 1591
