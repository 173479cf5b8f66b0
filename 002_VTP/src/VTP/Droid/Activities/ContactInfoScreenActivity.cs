/*
 * Collects a customer's contact details (phone with a dial code, address, city, state, country and
 * zip), checks them, and passes them to the shared current-customer object before opening the trip
 * information screen. OnCreate first wires the focus validators and the places autocomplete, then
 * waits for the state and country lists, builds three spinners and, after a successful
 * prior-customer search, prefills the fields. Spinner handlers write codes into a
 * ContactInfoViewModel as the user picks; the text fields are copied into it only on Continue,
 * once AllDataEntered passes. The state row is shown only for the default country and Canada.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Text;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using CommonServiceLocator;

using syberia.Helpers;
using syberia.Model;
using syberia.ViewModel;

using GalaSoft.MvvmLight.Ioc;
using JimBobBennett.MvvmLight;

using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Filters;
using VTP.Droid.GooglePlaces;
using VTP.Droid.Models;
using VTP.Model;
using Android.Graphics.Drawables;
using Android.Graphics;
using Calendar = Android.Icu.Util.Calendar;
using Constants = syberia.Helpers.Constants;
using VTP.GoogleUtilites;
using VTP.ViewModels;
using Xamarin.Forms.Internals;

namespace VTP.Droid.Activities
{
	[Activity( Label = "", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]
	public class ContactInfoScreenActivity : BaseActivity
	{
		/// <summary>
		/// Used only by InitVtpDataAsync, to fetch the state and country lists when AppData does
		/// not already hold them.
		/// </summary>
		private DroidDataAccess dataAccess = new DroidDataAccess();
		/// <summary>
		/// Zip input filter; its pattern callback is attached in OnResume and removed in OnPause.
		/// </summary>
		private InputLengthFilter _zipCodeLengthFilter = new InputLengthFilter();
		/// <summary>
		/// Filled in two stages: spinner handlers set Country, State and PhoneCountryCode as
		/// selections change, and OnContinueButtonClick sets the text fields.
		/// </summary>
		private ContactInfoViewModel _contactInfoViewModel = new ContactInfoViewModel();
		/// <summary>
		/// Toast text for a bad zip; OnCountrySelected switches it between zip and postal wording.
		/// </summary>
		private string _zipValidationMessage = StringConstants.InvalidZip;

		/// <summary>
		/// Sorted by dial code in OnCreate, and the phone spinner is built in that same order, so a
		/// spinner position indexes straight into this array.
		/// </summary>
		private PhoneCodesResponse[] _phoneCodesResponses;
		private Spinner _stateSpinner;
		private Spinner _countrySpinner;
		private Spinner _countryPhoneSpinner;
		private Switch _autoSearchSwitch;
		private Button _continueButton;
		private TextView _phoneNumberText;
		private TextView _addressText;
		private TextView _addressTwoText;
		private TextView _cityText;
		private TextView _stateText;
		private TextView _countryText;
		private TextView _zipCodeText;
		private EditText _phoneNumberEditText;
		private AutoCompleteTextView _addressEditText;
		private EditText _addressTwoEditText;
		private EditText _cityEditText;
		private EditText _stateEditText;
		private EditText _countryEditText;
		private EditText _zipCodeEditText;
		private Drawable _iconError;

		private LinearLayout _stateLinearLayout;

		/// <summary>
		/// Dial-code entry now chosen; IsNonUsPhoneNumber treats null as non-US.
		/// </summary>
		private PhoneCodesResponse _currentCountryPhoneCode;

		/// <summary>
		/// Resolved from the service locator on first use and cached in _vm.
		/// </summary>
		public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = ServiceLocator.Current.GetInstance<CurrentCustomer>());
		/// <summary>
		/// Each view property looks up its view on first access and caches it, so none may be read
		/// before SetContentView has run in OnCreate.
		/// </summary>
		public LinearLayout StateLinearLayout => _stateLinearLayout ?? (_stateLinearLayout = FindViewById<LinearLayout>(Resource.Id.stateLinearLayout));

		public Switch AutoSearchSwitch => _autoSearchSwitch ?? (_autoSearchSwitch = FindViewById<Switch>(Resource.Id.autoSearchSwitch));

		public Spinner StateSpinner => _stateSpinner ?? (_stateSpinner = FindViewById<Spinner>(Resource.Id.stateSpinner));
		public Spinner CountrySpinner => _countrySpinner ?? (_countrySpinner = FindViewById<Spinner>(Resource.Id.countrySpinner));
		public Spinner CountryPhoneSpinner => _countryPhoneSpinner ?? (_countryPhoneSpinner = FindViewById<Spinner>(Resource.Id.countryPhoneCodeSpinner));

		public Button ContinueButton => _continueButton ?? (_continueButton = FindViewById<Button>(Resource.Id.continueContactButton));

		public TextView PhoneNumberText => _phoneNumberText ?? (_phoneNumberText = FindViewById<TextView>(Resource.Id.ContInfoPhoneText));
		public TextView AddressText => _addressText ?? (_addressText = FindViewById<TextView>(Resource.Id.ContInfoAddressText));
		public TextView AddressTwoText => _addressTwoText ?? (_addressTwoText = FindViewById<TextView>(Resource.Id.ContInfoAddress2Text));
		public TextView CityText => _cityText ?? (_cityText = FindViewById<TextView>(Resource.Id.ContInfoCityText));
		public TextView StateText => _stateText ?? (_stateText = FindViewById<TextView>(Resource.Id.ContInfoProvinceText));
		public TextView CountryText => _countryText ?? (_countryText = FindViewById<TextView>(Resource.Id.ContInfoCountryText));
		public TextView ZipCodeText => _zipCodeText ?? (_zipCodeText = FindViewById<TextView>(Resource.Id.ContInfoZipCodeText));

		public EditText PhoneNumberEditText => _phoneNumberEditText ?? (_phoneNumberEditText = FindViewById<EditText>(Resource.Id.ContInfoPhoneNumberEditText));
		public AutoCompleteTextView AddressEditText => _addressEditText ?? (_addressEditText = FindViewById<AutoCompleteTextView>(Resource.Id.ContInfoAddressEditText));
		public EditText AddressTwoEditText => _addressTwoEditText ?? (_addressTwoEditText = FindViewById<EditText>(Resource.Id.ContInfoAddress2EditText));
		public EditText CityEditText => _cityEditText ?? (_cityEditText = FindViewById<EditText>(Resource.Id.ContInfoCityEditText));
		public EditText ZipCodeEditText => _zipCodeEditText ?? (_zipCodeEditText = FindViewById<EditText>(Resource.Id.ContInfoZipCodeditText));

		/// <summary>
		/// Created in OnCreate; set on the address field only while autocomplete is on.
		/// </summary>
		private PlacesAutocompleteAdapter adapter;

		private CurrentCustomer _vm;

		protected override async void OnCreate( Bundle savedInstanceState )
		{
			base.OnCreate( savedInstanceState );

			ActivityTag = nameof( ContactInfoScreenActivity );
			SetContentView( Resource.Layout.ContactInfoScreenLayout );

			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>( Resource.Id.toolbar );
			toolbar.FindViewById<AppCompatTextView>( Resource.Id.toolbarText ).Text = "Contact Information";
			SetSupportActionBar( toolbar );

			if( SupportActionBar != null )
			{
				SupportActionBar.SetHomeButtonEnabled( true );
				SupportActionBar.SetDisplayHomeAsUpEnabled( true );
			}


			Utilities.VtpLogger.LogInformation( ActivityTag,
				$"{nameof( OnContinueButtonClick )}: Value of SignInType is {CurrentCustomerInfo.SignInType}" );

			// Android's watcher formats the number as it is typed; validation later keeps only the
			// digits.
			PhoneNumberEditText.AddTextChangedListener( new PhoneNumberFormattingTextWatcher() );

			PhoneNumberEditText.FocusChange += PhoneNumberEditText_FocusChange;
			adapter = new PlacesAutocompleteAdapter(this);
			// Autocomplete starts attached here; after that, each switch click attaches or
			// detaches it according to the switch's checked state.
			AutoPopulateAddress(true);

			AutoSearchSwitch.Click += OnAutoSearchClick;
			AddressTwoEditText.FocusChange += AddressTwoEditText_FocusChange;
			CityEditText.FocusChange += CityEditText_FocusChange;
			ZipCodeEditText.FocusChange += ZipCodeEditText_FocusChange;

			await InitVtpDataAsync();
			// If the activity is finishing by now, nothing below runs, so the spinner setup never
			// reads lists that were not loaded.
			if( IsFinishing )
			{
				return;
			}

			_phoneCodesResponses = GetCountryPhoneCodes().OrderBy(c => c.dial_code).ToArray();

			var states = syberia.Model.AppData.StateCodes.Select( s => s.StateName ).ToList();
			var stateAdapter = new ArrayAdapter<string>( this, Android.Resource.Layout.SimpleSpinnerItem, states );
			stateAdapter.SetDropDownViewResource( Android.Resource.Layout.SimpleSpinnerDropDownItem );
			StateSpinner.Adapter = stateAdapter;
			// The handler is attached before the default is selected, so that selection also
			// reaches the view model through OnStateSelected.
			StateSpinner.ItemSelected += OnStateSelected;
			SetStateSelection( Constants.DEFAULTSTATE );

			var countries = syberia.Model.AppData.Countries.Select( s => s.CountryName ).ToList();
			var countryAdapter = new ArrayAdapter<string>( this, Android.Resource.Layout.SimpleSpinnerItem, countries );
			countryAdapter.SetDropDownViewResource( Android.Resource.Layout.SimpleSpinnerDropDownItem );
			CountrySpinner.Adapter = countryAdapter;
			CountrySpinner.ItemSelected += OnCountrySelected;
			// As with states, the handler is already in place, so the default country also sets
			// the view model country and the zip input type.
			SetCountrySelection( Constants.DEFAULTCOUNTRY );

			// Null dial codes appear as empty rows; the order matches _phoneCodesResponses, which
			// OnCountryPhoneCodeSelected depends on.
			var phones = _phoneCodesResponses.OrderBy(c => c.dial_code).Select( c => c.dial_code ?? "" ).ToList();

			var phoneAdapter = new ArrayAdapter<string>( this, Android.Resource.Layout.SimpleSpinnerItem, phones );
			phoneAdapter.SetDropDownViewResource( Android.Resource.Layout.SimpleSpinnerDropDownItem );
			CountryPhoneSpinner.Adapter = phoneAdapter;
			CountryPhoneSpinner.ItemSelected += OnCountryPhoneCodeSelected;


			// The position is found in AppData.PhoneCodes sorted the same way, so it matches the
			// spinner only when that list and _phoneCodesResponses hold the same entries.
			var indexOfCountryPhoneCode = syberia.Model.AppData.PhoneCodes.OrderBy(c => c.dial_code).ToList().FindIndex(m => m.code == Constants.DEFAULTCOUNTRY);
			// Set directly so that IsNonUsPhoneNumber has a value even before the spinner's
			// handler fires.
			_currentCountryPhoneCode = syberia.Model.AppData.PhoneCodes
				.FirstOrDefault( m => m.code == Constants.DEFAULTCOUNTRY );
			CountryPhoneSpinner.SetSelection( indexOfCountryPhoneCode );
			_iconError = GetDrawable( Resource.Drawable.personalerror );
			// SetError draws its icon only when the drawable's bounds are already set, so the
			// icon's own size is used here.
			_iconError.SetBounds( 0, 0, _iconError.IntrinsicWidth, _iconError.IntrinsicHeight );
			ContinueButton.Click += OnContinueButtonClick;

			// Runs last, once the spinners and their handlers exist, so prefilled selections
			// replace the defaults and pass through the handlers.
			PopulateSearchData();
		}

		/// <summary>
		/// Does nothing unless a prior customer search exists and succeeded; then it copies that
		/// customer's stored contact details into the fields and spinners.
		/// </summary>
		private void PopulateSearchData()
		{
			if( CurrentCustomerInfo.SearchCustomerResponse == null ||
				!CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful )
			{
				return;
			}

			var priorCustomer = CurrentCustomerInfo.SearchCustomerResponse.VTPPriorCustomer;

			PhoneNumberEditText.Text = priorCustomer.PhoneNumber;
			AddressEditText.Text = priorCustomer.Address1;
			AddressTwoEditText.Text = priorCustomer.Address2;
			CityEditText.Text = priorCustomer.City;
			ZipCodeEditText.Text = priorCustomer.ZipCode;
			SetStateSelection( priorCustomer.State );
			SetCountrySelection( priorCustomer.CountryCode );

			// Spinner dial codes carry a leading plus and the stored code does not, so "1" is
			// matched as "+1"; with no match (-1) the default selection stays.
			var selection = _phoneCodesResponses
				.IndexOf( code => code.dial_code == "+" + priorCustomer.PhoneCountryCode );

			if( selection != -1 )
			{
				CountryPhoneSpinner.SetSelection( selection );
			}
		}

		/// <summary>
		/// Supplies the character pattern for the zip input filter: up to 5 digits for the US,
		/// otherwise (Canada too, and while no country is selected) up to 10 letters or digits. It
		/// compares the country's display name, so it depends on the country names as listed.
		/// </summary>
		private string OnZipCodeRegexFilter()
		{
			return CountrySpinner.SelectedItem?.ToString() == "United States"
					   ? "^[0-9]{1,5}$"
					   : "^[a-zA-Z0-9]{1,10}$";
		}

		/// <summary>
		/// Lets the user turn address autocomplete on and off.
		/// </summary>
		private void OnAutoSearchClick( object sender, EventArgs e )
		{
			AutoPopulateAddress( AutoSearchSwitch.Checked );
		}

		/// <summary>
		/// Turning it on subscribes the focus and item-click handlers and sets the places adapter;
		/// turning it off removes all three, so the address field then also loses its focus-time
		/// validation.
		/// </summary>
		private void AutoPopulateAddress(bool populateAddress)
		{
			if (populateAddress)
			{
				AddressEditText.FocusChange += AddressEditText_FocusChange;
				AddressEditText.ItemClick += AddressEditText_ItemClick;
				AddressEditText.Adapter = adapter;
			}
			else
			{
				AddressEditText.FocusChange -= AddressEditText_FocusChange;
				AddressEditText.ItemClick -= AddressEditText_ItemClick;
				AddressEditText.Adapter = null;
			}
		}

		/// <summary>
		/// The position indexes _phoneCodesResponses; the view model stores the code without its
		/// plus, e.g. "+44" becomes "44".
		/// </summary>
		private void OnCountryPhoneCodeSelected( object sender, AdapterView.ItemSelectedEventArgs e )
		{
			_currentCountryPhoneCode = _phoneCodesResponses[e.Position];
			_contactInfoViewModel.PhoneCountryCode = _currentCountryPhoneCode.dial_code.Replace("+","");
		}

		private void OnCountrySelected( object sender, AdapterView.ItemSelectedEventArgs e )
		{
			// Positions line up with AppData.Countries because the country adapter was built from
			// that list in the same order.
			var newCountry = syberia.Model.AppData.Countries[e.Position];
			_contactInfoViewModel.Country = newCountry.CountryCode;
			// Canada gets a capitalised text keyboard and the default country a numeric one; the
			// branch below widens every other country to text too.
			var zipcodeType = newCountry.CountryCode == Constants.CANADACODE ? InputTypes.ClassText | InputTypes.TextFlagCapCharacters : InputTypes.ClassNumber;

			if( newCountry.CountryCode != Constants.DEFAULTCOUNTRY
				&& newCountry.CountryCode != Constants.CANADACODE )
			{
				StateText.Visibility = ViewStates.Gone;
                StateLinearLayout.Visibility = ViewStates.Gone;
				_zipValidationMessage = StringConstants.InvalidPostal;
				// Lets postal codes with letters be typed, as Canada's are; the US keeps the
				// numeric keyboard.
				zipcodeType = InputTypes.ClassText | InputTypes.TextFlagCapCharacters;
			}
			else
			{
				StateText.Visibility = ViewStates.Visible;
				StateLinearLayout.Visibility = ViewStates.Visible;
				_zipValidationMessage = StringConstants.InvalidZip;
			}

            ZipCodeEditText.InputType = zipcodeType;
            
            // Checks any zip already typed against the new country's rules and warns at once; an
            // empty field is skipped.
            if( !string.IsNullOrEmpty(ZipCodeEditText.Text) && !IsValidZip( CountrySpinner.SelectedItem.ToString() ) )
             {
                 Toast.MakeText( this, _zipValidationMessage, ToastLength.Short ).Show();
             }
		}

		private void OnStateSelected( object sender, AdapterView.ItemSelectedEventArgs e )
		{
			// Stores the abbreviation of the state at the selected position, not its display name.
			_contactInfoViewModel.State = syberia.Model.AppData.StateCodes[e.Position].StateAbbr;
		}

		/// <summary>
		/// Upper-cases the input (null becomes the default state) and selects the first entry whose
		/// abbreviation or name equals it.
		/// </summary>
		private void SetStateSelection( string state )
		{
			state = state?.ToUpper() ?? Constants.DEFAULTSTATE;

			var index = syberia.Model.AppData.StateCodes.FindIndex( m => m.StateAbbr == state || m.StateName == state );
			if( index >= 0 )
			{
				StateSpinner.SetSelection( index, true );
			}
			else if( state != Constants.DEFAULTSTATE )
			{
				// Retries with the default state; if the default itself is not in the list, the
				// selection stays as it is.
				SetStateSelection( Constants.DEFAULTSTATE );
			}
		}

		/// <summary>
		/// Matches the input case-insensitively against each country's code or name, so either form
		/// from search data or a place lookup selects the row.
		/// </summary>
		private void SetCountrySelection( string country )
		{
			country = country.ToUpper();
			var index = syberia.Model.AppData.Countries.FindIndex( m => m.CountryCode.ToUpper() == country || m.CountryName.ToUpper() == country );
			if( index >= 0 )
			{
				CountrySpinner.SetSelection( index, true );
			}
			else
			{
				// Returns right away because the recursive call has already set the state row's
				// visibility for the default country; if the default itself is not in the list,
				// nothing is selected.
				if( country != Constants.DEFAULTCOUNTRY )
				{
					SetCountrySelection( Constants.DEFAULTCOUNTRY );
				}
				return;
			}

			// Sets the state row's visibility right away, alongside what OnCountrySelected does
			// when its handler fires.
			var selectedCountry = syberia.Model.AppData.Countries[index];
			if( selectedCountry.CountryCode != Constants.DEFAULTCOUNTRY
				&& selectedCountry.CountryCode != Constants.CANADACODE )
			{
				StateText.Visibility = ViewStates.Gone;
				StateLinearLayout.Visibility = ViewStates.Gone;
			}
			else
			{
				StateText.Visibility = ViewStates.Visible;
				StateLinearLayout.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Fetches each list only when AppData has none yet, so later visits reuse the cached
		/// lists; a null result becomes an empty list, leaving the spinners empty rather than null.
		/// </summary>
		private async Task InitVtpDataAsync()
		{
			try
			{
				syberia.Model.AppData.StateCodes = syberia.Model.AppData.StateCodes ?? await dataAccess.GetStateNamesAsync() ?? new List<StateNames>();
				syberia.Model.AppData.Countries = syberia.Model.AppData.Countries ?? await dataAccess.GetCountriesAsync() ?? new List<Country>();
			}
			catch( MaintenanceException )
			{
				// On maintenance the lists stay null; this screen finishes, and OnCreate stops
				// before the spinner setup that reads them.
				ShowMaintenanceActivity( false, null );
			}
		}

		/// <summary>
		/// Stops without feedback from this method when offline or when a field fails; otherwise it
		/// completes the view model and opens the trip screen.
		/// </summary>
		private void OnContinueButtonClick( object sender, EventArgs e )
		{
			if( !NetworkConnectivity.IsOnline( this ) )
			{
				return;
			}

			if( !AllDataEntered() )
			{
				return;
			}

			_contactInfoViewModel.Phone = PhoneNumberEditText.Text;
			_contactInfoViewModel.Address = AddressEditText.Text;
			_contactInfoViewModel.Address2 = AddressTwoEditText.Text;
			_contactInfoViewModel.City = CityEditText.Text;
			_contactInfoViewModel.ZipCode = ZipCodeEditText.Text;
			// The state row is hidden for these countries, so the state from the spinner is
			// replaced with the fixed code "FL".
			if( _contactInfoViewModel.Country != Constants.DEFAULTCOUNTRY && 
				_contactInfoViewModel.Country != Constants.CANADACODE
				)  { 
				_contactInfoViewModel.State = "FL";
			}

			// Hands the finished view model to the shared customer before navigating, so the next
			// screen can read it.
			CurrentCustomerInfo.SetContactForCustomer( _contactInfoViewModel );

			var intent = new Intent( this, typeof( TripInfoScreenActivity ) );
			StartActivity( intent );
		}

		/// <summary>
		/// Checks phone, address, city and zip in that order, stops at the first failure with a
		/// single toast, and returns false; the second address line is not checked here.
		/// </summary>
		private bool AllDataEntered()
		{
			var result = true;
			var isNonUs = IsNonUsPhoneNumber();

			// Only digits reach the validator, e.g. "(555) 123-4567" is checked as "5551234567",
			// using the rules chosen by IsNonUsPhoneNumber.
			if( string.IsNullOrEmpty( PhoneNumberEditText.Text )
				|| !CommonValidations.IsValidPhone( new string(PhoneNumberEditText.Text.Where( char.IsDigit ).ToArray()), isNonUs ) )
			{
				if( !isNonUs )
				{
					Toast.MakeText( this, StringConstants.InvalidPhone, ToastLength.Short ).Show();
				}
				else
				{
					Toast.MakeText( this, StringConstants.InvalidPhoneNonUS, ToastLength.Short ).Show();
				}

				result = false;
			}
			else if( string.IsNullOrEmpty( AddressEditText.Text )
					  || !CommonValidations.IsValidAddress( AddressEditText.Text ) )
			{
				Toast.MakeText( this, StringConstants.InvalidAddress1, ToastLength.Short ).Show();

				result = false;
			}
			else if( string.IsNullOrEmpty( CityEditText.Text ) ||
						!CommonValidations.IsValidCity( CityEditText.Text ) )
			{
				Toast.MakeText( this, StringConstants.InvalidCity, ToastLength.Short ).Show();
			
				result = false;
			}
			else if( string.IsNullOrEmpty( ZipCodeEditText.Text ) ||
						!IsValidZip( CountrySpinner.SelectedItem?.ToString() ?? string.Empty ) )
			{
				Toast.MakeText( this, _zipValidationMessage, ToastLength.Short ).Show();

				result = false;
			}
			return result;
		}

		/// <summary>
		/// The default country and Canada share one phone rule; every other dial code, and no
		/// selection, uses the non-US rule.
		/// </summary>
		public bool IsNonUsPhoneNumber()
		{
			if( _currentCountryPhoneCode == null )
			{
				return true;
			}

			return _currentCountryPhoneCode.code != Constants.DEFAULTCOUNTRY  && _currentCountryPhoneCode.code != Constants.CANADACODE;
		}

		/// <summary>
		/// Picks the rule by the country's display name: for the United States the zip must be
		/// exactly the fixed length and all digits, e.g. a 5-digit rule passes "12345" and rejects
		/// "1234"; for other countries it may be up to the international limit and letters or
		/// digits.
		/// </summary>
		public bool IsValidZip(string country)
		{
			var length = ZipCodeEditText.Text.Length;

			if( country.ToUpper().Equals("UNITED STATES") )
			{
				if( length != Constants.ValidationMaxLengthZip )
				{
					return false;
				}
				return CommonValidations.IsValid( Constants.RegexOnlyDigits, ZipCodeEditText.Text );
			}

			if (length > Constants.ValidationMaxLengthZipForInternational)
			{
				return false;
			}

			return CommonValidations.IsValid(Constants.RegexOnlyAlphaNumeric, ZipCodeEditText.Text);
		}

		/// <summary>
		/// Runs on every start, not only the first, including on returning to this screen.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			ViewModelLocator.InitializeNewCustomer();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// The callback is added here and removed in OnPause, so repeated resumes never stack
			// more than one subscription.
			_zipCodeLengthFilter.ZipCodeRegex += OnZipCodeRegexFilter;
			// SetFilters replaces every filter already on the field, so this filter is the only
			// one the zip field has.
			ZipCodeEditText.SetFilters( new InputLengthFilter[] { _zipCodeLengthFilter } );
			// The result is not used here; the call is made only for whatever the check does on
			// its own.
			NetworkConnectivity.IsOnline( this );
		}

		protected override void OnPause()
		{
			base.OnPause();
			_zipCodeLengthFilter.ZipCodeRegex -= OnZipCodeRegexFilter;
		}

		/// <summary>
		/// Fills the address from the tapped prediction's place details: the address line has the
		/// characters matching the pattern removed, and zip and city are copied before the state
		/// and country are selected through the usual selection methods. A null place leaves every
		/// field unchanged.
		/// </summary>
		private void AddressEditText_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Prediction clickData = adapter[e.Position];
			PlacesDetail googlePlace = new PlacesDetail();
			GoogleUtilites.Place place = googlePlace.GetPlaceDetails(clickData.Place_id);
			if (place != null)
			{
				AddressEditText.Text = Regex.Replace(place.Address1,
							Constants.RegexOnlyAlphaNumericWithOutSpecialChars, "");
				ZipCodeEditText.Text = place.zipcode;
				CityEditText.Text = place.city;
				SetStateSelection(place.state.ToUpper());
				SetCountrySelection(place.country.ToUpper());
			}
		}

		public override bool OnOptionsItemSelected( IMenuItem item )
		{
			// When a prior-customer search succeeded, any menu item, Home included, opens
			// reservation search without finishing this screen; otherwise only Home finishes it
			// with an OK result.
			if( CurrentCustomerInfo.SearchCustomerResponse != null
				&& CurrentCustomerInfo.SearchCustomerResponse.IsSuccessful )
			{
				var reservationIntent = new Intent( this, typeof( ReservationSearchActivity ) );
				StartActivity( reservationIntent );
			}
			else if( item.ItemId == Android.Resource.Id.Home )
			{
				var intent = new Intent();
				SetResult( Result.Ok, intent );
				Finish();
			}

			// Returns true for every item, so no item falls through to the base handling.
			return true;
		}

		/// <summary>
		/// Three looks in order: focused and empty shows the neutral blue state; losing focus with
		/// an invalid zip for the selected country shows the error icon and red label; anything
		/// else shows the normal black look.
		/// </summary>
		private void ZipCodeEditText_FocusChange( object sender, View.FocusChangeEventArgs e )
		{
			if( e.HasFocus && string.IsNullOrEmpty( ZipCodeEditText.Text ) )
			{
				ZipCodeEditText.SetBackgroundResource( Resource.Drawable.btn_voucher );
				ZipCodeText.SetTextColor( Color.Blue );
				return;
			}

			if( !e.HasFocus && !CommonValidations.IsValidZip( ZipCodeEditText.Text, CountrySpinner.SelectedItem?.ToString().ToUpper() ?? string.Empty ) )
			{
				ZipCodeEditText.SetError( StringConstants.InvalidZip, _iconError );
				ZipCodeEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_error );
				ZipCodeText.SetTextColor( Color.Red );
				return;
			}

			ZipCodeEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_enable );
			ZipCodeText.SetTextColor( Color.Black );
		}

		/// <summary>
		/// Same three looks as the zip handler, using the city check.
		/// </summary>
		private void CityEditText_FocusChange( object sender, View.FocusChangeEventArgs e )
		{
			if( e.HasFocus && string.IsNullOrEmpty( CityEditText.Text ) )
			{
				CityEditText.SetBackgroundResource( Resource.Drawable.btn_voucher );
				CityText.SetTextColor( Color.Blue );
				return;
			}

			if( !e.HasFocus && !CommonValidations.IsValidCity( CityEditText.Text ) )
			{
				CityEditText.SetError( StringConstants.InvalidCity, _iconError );
				CityEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_error );
				CityText.SetTextColor( Color.Red );
				return;
			}

			CityEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_enable );
			CityText.SetTextColor( Color.Black );
		}

		/// <summary>
		/// Same three looks, checked against the second-address rule, so a blank second line only
		/// reaches the normal look when that rule accepts an empty value.
		/// </summary>
		private void AddressTwoEditText_FocusChange( object sender, View.FocusChangeEventArgs e )
		{
			if( e.HasFocus && string.IsNullOrEmpty( AddressTwoEditText.Text ) )
			{
				AddressTwoEditText.SetBackgroundResource( Resource.Drawable.btn_voucher );
				AddressTwoText.SetTextColor( Color.Blue );
				return;
			}

			if( !e.HasFocus && !CommonValidations.IsValidAddress2( AddressTwoEditText.Text ) )
			{
				AddressTwoEditText.SetError( StringConstants.InvalidAddress2, _iconError );
				AddressTwoEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_error );
				AddressTwoText.SetTextColor( Color.Red );
				return;
			}

			AddressTwoEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_enable );
			AddressTwoText.SetTextColor( Color.Black );
		}

		/// <summary>
		/// Subscribed only while autocomplete is on, so with the switch off the first address line
		/// gets no focus-time check.
		/// </summary>
		private void AddressEditText_FocusChange( object sender, View.FocusChangeEventArgs e )
		{
			if( e.HasFocus && string.IsNullOrEmpty( AddressEditText.Text ) )
			{
				AddressEditText.SetBackgroundResource( Resource.Drawable.btn_voucher );
				AddressText.SetTextColor( Color.Blue );
				return;
			}

			if( !e.HasFocus && !CommonValidations.IsValidAddress( AddressEditText.Text ) )
			{
				AddressEditText.SetError( StringConstants.InvalidAddress1, _iconError );
				AddressEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_error );
				AddressText.SetTextColor( Color.Red );
				return;
			}

			AddressEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_enable );
			AddressText.SetTextColor( Color.Black );
		}

		/// <summary>
		/// Unlike the other handlers, the neutral look is applied when focus is lost on an empty
		/// field, and gaining focus with any text shows the normal look; the error text follows the
		/// same US or non-US choice as AllDataEntered.
		/// </summary>
		private void PhoneNumberEditText_FocusChange( object sender, View.FocusChangeEventArgs e )
		{
			var isNonUs = IsNonUsPhoneNumber();
			if( !e.HasFocus && string.IsNullOrEmpty( PhoneNumberEditText.Text ) )
			{
				PhoneNumberEditText.SetBackgroundResource( Resource.Drawable.btn_voucher );
				PhoneNumberText.SetTextColor( Color.Blue );
				return;
			}

			if( !e.HasFocus && !CommonValidations.IsValidPhone( new string(PhoneNumberEditText.Text.Where( char.IsDigit ).ToArray()), isNonUs ) )
			{
				if( !isNonUs )
				{
					PhoneNumberEditText.SetError( StringConstants.InvalidPhone, _iconError );
				}
				else
				{
					PhoneNumberEditText.SetError( StringConstants.InvalidPhoneNonUS, _iconError );
				}
				PhoneNumberEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_error );
				PhoneNumberText.SetTextColor( Color.Red );
				return;
			}

			PhoneNumberEditText.SetBackgroundResource( Resource.Drawable.btn_voucher_enable );
			PhoneNumberText.SetTextColor( Color.Black );
		}
	}
}
