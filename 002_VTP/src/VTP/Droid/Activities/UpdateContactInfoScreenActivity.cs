/*
 * Fills an edit form with the signed-in customer's phone and address, lets the user change them,
 * and sends them back on save. Typing in the address field shows suggestions from a places
 * adapter. Picking one fetches its details and overwrites the address, city, zip, state and
 * country through the same Select used when the screen loads. The selected country drives the rest
 * of the screen: it shows or hides the state row, sets the phone and postal rules in Check, and
 * decides whether the chosen state or a default state is sent. OnSave reduces the phone to digits
 * and validates the fields. It returns to the account tab only when the send succeeds.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using syberia.Helpers;
using syberia.Model;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.GooglePlaces;
using VTP.Droid.Models;
using VTP.Model;

namespace VTP.Droid.Activities
{
    /// <summary>
    /// Updates the phone and address of the account, with address suggestions from Google Places.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UpdateContactInfoScreenActivity : AccountEditActivity
    {
        private EditText _phoneEditText, _address2EditText, _cityEditText, _zipEditText;
        private AutoCompleteTextView _addressEditText;
        private Spinner _stateSpinner, _countrySpinner;

        private Country SelectedCountry => AppData.Countries.ElementAtOrDefault(_countrySpinner.SelectedItemPosition);

        /// <summary>
        /// This is false when no country is selected, so an empty spinner is treated as outside
        /// North America.
        /// </summary>
        private bool NorthAmerica => SelectedCountry?.CountryCode == Constants.DEFAULTCOUNTRY || SelectedCountry?.CountryCode == Constants.CANADACODE;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActivityTag = nameof(UpdateContactInfoScreenActivity);
            this.ShowWithUp(Resource.Layout.activity_updatecontactinfo_screen);
            _phoneEditText = FindViewById<EditText>(Resource.Id.ContInfoPhoneNumberEditText);
            _addressEditText = FindViewById<AutoCompleteTextView>(Resource.Id.ContInfoAddressEditText);
            _address2EditText = FindViewById<EditText>(Resource.Id.ContInfoAddress2EditText);
            _cityEditText = FindViewById<EditText>(Resource.Id.ContInfoCityEditText);
            _zipEditText = FindViewById<EditText>(Resource.Id.ContInfoZipCodeditText);
            _stateSpinner = FindViewById<Spinner>(Resource.Id.stateSpinner);
            _countrySpinner = FindViewById<Spinner>(Resource.Id.countrySpinner);

            var summary = VtpApp.Locator.GetCurrentCustomer.AccountSummary;
            _phoneEditText.Text = summary.DayPhone;
            _addressEditText.Text = summary.Address1;
            _address2EditText.Text = summary.Address2;
            _cityEditText.Text = summary.City;
            _zipEditText.Text = summary.PostalCode;
            var places = new PlacesAutocompleteAdapter(this);
            _addressEditText.Adapter = places;
            // A tapped suggestion is read back from the adapter at the position the event gives.
            _addressEditText.ItemClick += (sender, e) => OnPlaceChosen(places[e.Position]);

            AndroidHUD.AndHUD.Shared.Show(this, StringConstants.GenericMessageForLoading, -1, AndroidHUD.MaskType.Black);
            try
            {
                await AccountScreens.StateCodesAsync();
                // Countries are fetched only when no list is cached yet, so later screens reuse
                // the same list. State codes are awaited through AccountScreens every time.
                AppData.Countries = AppData.Countries ?? await DroidDataAccess.GetCountriesAsync();
            }
            catch (MaintenanceException)
            {
                ShowMaintenanceActivity(true);
                return;
            }
            AndroidHUD.AndHUD.Shared.Dismiss(this);

            _stateSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, AppData.StateCodes.Select(s => s.StateName).ToList());
            _countrySpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, AppData.Countries.Select(c => c.CountryName).ToList());
            // The state row is re-evaluated on every country selection, including the one made by
            // Select at load.
            _countrySpinner.ItemSelected += (sender, e) => FindViewById(Resource.Id.stateLinearLayout).Visibility = NorthAmerica ? ViewStates.Visible : ViewStates.Gone;
            Select(summary.State, summary.CountryCode);
        }

        /// <summary>
        /// A state or country is matched by its code or its name, in any case; an unknown one
        /// leaves the spinner as it is.
        /// </summary>
        private void Select(string state, string country)
        {
            // FindIndex gives -1 when nothing matches. For example, "tx" matches the abbreviation
            // "TX" and "texas" matches the name "Texas", because case is ignored.
            var stateIndex = AppData.StateCodes.FindIndex(s => string.Equals(s.StateAbbr, state, StringComparison.OrdinalIgnoreCase) || string.Equals(s.StateName, state, StringComparison.OrdinalIgnoreCase));
            var countryIndex = AppData.Countries.FindIndex(c => string.Equals(c.CountryCode, country, StringComparison.OrdinalIgnoreCase) || string.Equals(c.CountryName, country, StringComparison.OrdinalIgnoreCase));
            if (stateIndex >= 0)
            {
                _stateSpinner.SetSelection(stateIndex);
            }
            if (countryIndex >= 0)
            {
                _countrySpinner.SetSelection(countryIndex);
            }
        }

        private void OnPlaceChosen(Prediction prediction)
        {
            // The details come back directly from the call, so the fields are filled only after
            // the lookup finishes.
            var place = new PlacesDetail().GetPlaceDetails(prediction.Place_id);
            // Every match of the constant pattern is removed from the place's address line. A null
            // line becomes an empty string first, so Regex.Replace gets a value.
            _addressEditText.Text = Regex.Replace(place.Address1 ?? "", Constants.RegexOnlyAlphaNumericWithOutSpecialChars, "");
            _cityEditText.Text = place.city;
            _zipEditText.Text = place.zipcode;
            Select(place.state, place.country);
        }

        /// <summary>
        /// The first field that fails its check gives the message, in screen order.
        /// </summary>
        private string Check(string phone)
        {
            // The second argument is true outside North America, and the two regions also get
            // different messages.
            if (!CommonValidations.IsValidPhone(phone, !NorthAmerica))
            {
                return NorthAmerica ? StringConstants.InvalidPhone : StringConstants.InvalidPhoneNonUS;
            }
            if (!CommonValidations.IsValidAddress(_addressEditText.Text))
            {
                return StringConstants.InvalidAddress1;
            }
            if (!CommonValidations.IsValidAddress2(_address2EditText.Text))
            {
                return StringConstants.InvalidAddress2;
            }
            if (!CommonValidations.IsValidCity(_cityEditText.Text))
            {
                return StringConstants.InvalidCity;
            }
            // The zip is checked against the upper-cased country name. With no country selected,
            // an empty string is passed.
            if (!CommonValidations.IsValidZip(_zipEditText.Text, SelectedCountry?.CountryName.ToUpper() ?? ""))
            {
                // Only the default country gets the zip wording. Canada and every other country
                // get the postal wording.
                return SelectedCountry?.CountryCode == Constants.DEFAULTCOUNTRY ? StringConstants.InvalidZip : StringConstants.InvalidPostal;
            }
            // Null means every check passed, and OnSave relies on that to decide whether to send.
            return null;
        }

        protected override async void OnSave()
        {
            if (!NetworkConnectivity.IsOnline(this))
            {
                return;
            }
            // Only digits are kept, so "(555) 123-4567" becomes "5551234567". That digit form is
            // the one that is validated and sent.
            var phone = new string(_phoneEditText.Text.Where(char.IsDigit).ToArray());
            var error = Check(phone);
            if (error != null)
            {
                Toast.MakeText(this, error, ToastLength.Short).Show();
                return;
            }

            // The text fields are trimmed only here, after they were validated untrimmed. The
            // state is the abbreviation at the spinner's position inside North America and the
            // constant default state elsewhere.
            var request = new UpdateContactInfo
            {
                Guid = AppSession.SessionGuid,
                DayPhone = phone,
                Address1 = _addressEditText.Text.Trim(),
                Address2 = _address2EditText.Text.Trim(),
                City = _cityEditText.Text.Trim(),
                State = NorthAmerica ? AppData.StateCodes.ElementAtOrDefault(_stateSpinner.SelectedItemPosition)?.StateAbbr : Constants.DEFAULTSTATE,
                CountryCode = SelectedCountry.CountryCode,
                PostalCode = _zipEditText.Text.Trim()
            };
            // The send runs through SendAsync with a delegate that blocks on the task's Result.
            // The screen returns to the account tab with the confirmation text only when SendAsync
            // reports true.
            if (await this.SendAsync(() => DroidDataAccess.UpdateContactInfoAsync(request).Result))
            {
                this.ReturnToTab(Resource.Id.account_page, StringConstants.UpdatedContactInfo);
            }
        }
    }
}
