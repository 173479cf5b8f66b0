/*
 * Holds the contact form's fields and checks each one as it is set, raising ValidateContactInfo
 * with a list naming the field that failed. Phone, address, second address line, city and state
 * are checked through CommonValidations only when they are not blank, so clearing a field never
 * reports an error. Country is stored without any check. ContactDetailsCommand can always run and
 * navigates to the trip information page.
 */
using System.Collections.Generic;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using syberia.Helpers;

namespace VTP.Droid.ViewModels
{
    public class ContactInfoViewModel : ViewModelBase
    {
        #region Feilds

        private readonly IUserDialogs _userDialogs;
        private readonly INavigationService _navigationService;
        string _phoneNumber;
        string _address;
        string _addressTwo;
        string _city;
        string _state;
        string _country;
        #endregion

        #region Commands
        public RelayCommand ContactDetailsCommand { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// SimpleIoc supplies both services when it builds this type, using the registrations made
        /// in IocSetup.
        /// </summary>
        public ContactInfoViewModel(IUserDialogs userDialogs, INavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _navigationService = navigationService;
            ContactDetailsCommand = new RelayCommand(OnContactDetailsFilled, OnContactDetailsFilledCanExecute);
        }

        #endregion

        #region Methods


        /// <summary>
        /// Always true, so the command is never disabled by the form state and validation errors do
        /// not block navigation.
        /// </summary>
        bool OnContactDetailsFilledCanExecute()
        {
            return true;
        }

        void OnContactDetailsFilled()
        {
            _navigationService.NavigateTo(VtpViewModelLocator.TripInformationPageKey);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each call carries exactly one field name, so a listener gets one event per failed field,
        /// not a combined list.
        /// </summary>
        public event System.EventHandler<System.Collections.Generic.List<string>> ValidateContactInfo;

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                // Set stores the value and notifies bindings before the check runs, so an invalid
                // value is kept and shown and the event only reports it.
                Set(() => PhoneNumber, ref _phoneNumber, value);
                // The check runs even when Set found the value unchanged, so assigning the same
                // invalid phone number again raises the error again.
                if (!string.IsNullOrWhiteSpace(PhoneNumber) && !CommonValidations.IsValidPhone(PhoneNumber, false))
                {
                    var errorList = new List<string>();
                    errorList.Add("PhoneNumber");
                    ValidateContactInfo?.Invoke(this, errorList);
                }
            }
        }
        public string Address
        {
            get { return _address; }
            set
            {
                Set(() => Address, ref _address, value);

                // Whitespace-only input counts as blank and skips the check, so "   " is accepted
                // without an error.
                if (!string.IsNullOrWhiteSpace(Address) && !CommonValidations.IsValidAddress(Address))
                {
                    var errorList = new List<string>();
                    errorList.Add("Address");
                    ValidateContactInfo?.Invoke(this, errorList);
                }
            }
        }
        public string AddressTwo
        {
            get { return _addressTwo; }
            set
            {
                Set(() => AddressTwo, ref _addressTwo, value);

                if (!string.IsNullOrWhiteSpace(AddressTwo) && !CommonValidations.IsValidAddress2(AddressTwo))
                {
                    var errorList = new List<string>();
                    errorList.Add("AddressTwo");
                    ValidateContactInfo?.Invoke(this, errorList);
                }
            }
        }
        public string City
        {
            get { return _city; }
            set
            {
                Set(() => City, ref _city, value);

                if (!string.IsNullOrWhiteSpace(City) && !CommonValidations.IsValidCity(City))
                {
                    var errorList = new List<string>();
                    errorList.Add("City");
                    ValidateContactInfo?.Invoke(this, errorList);
                }
            }
        }
        public string State
        {
            get { return _state; }
            set
            {
                Set(() => State, ref _state, value);

                if (!string.IsNullOrWhiteSpace(State) && !CommonValidations.IsValidState(State))
                {
                    var errorList = new List<string>();
                    errorList.Add("State");
                    ValidateContactInfo?.Invoke(this, errorList);
                }
            }
        }
        public string Country
        {
            get { return _country; }
            set
            {
                // Country has no validation, so any value, including whitespace, is accepted.
                Set(() => Country, ref _country, value);
            }
        }

        #endregion

        /// <summary>
        /// Empty strings skip every check, so resetting raises no validation events, though
        /// bindings may still see change notifications.
        /// </summary>
        public void Initialize()
        {
            PhoneNumber = string.Empty;
            Address = string.Empty;
            AddressTwo = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Country = string.Empty;
        }
    }
}
