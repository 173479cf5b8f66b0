/*
 * Holds the sign-up form's first name, last name and email, checking each non-blank value as it is
 * set and raising ValidateSignUp with a list naming the field that failed. SignUpDetailsCommand
 * can always run and navigates to the credential details page.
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
    public class SignUpViewModel : ViewModelBase
    {
        #region Feilds

        private readonly IUserDialogs _userDialogs;
        private readonly INavigationService _navigationService;
        string _firstName;
        string _lastName;
        string _emailAddress;
        #endregion

        #region Commands
        public RelayCommand SignUpDetailsCommand { get; set; }
        #endregion

        #region Constructor

        public SignUpViewModel(IUserDialogs userDialogs, INavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _navigationService = navigationService;
            SignUpDetailsCommand = new RelayCommand(OnSignUpDetailFilled, OnSignUpDetailFilledCanExecute);
        }

        #endregion

        #region Methods


        /// <summary>
        /// Always true, so errors reported through ValidateSignUp never stop the command from
        /// navigating.
        /// </summary>
        bool OnSignUpDetailFilledCanExecute()
        {
            return true;
        }

        void OnSignUpDetailFilled()
        {
            _navigationService.NavigateTo(VtpViewModelLocator.CredentialDetailsPageKey);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Each call carries one field name, so a form with two bad fields produces two separate
        /// events.
        /// </summary>
        public event System.EventHandler<System.Collections.Generic.List<string>> ValidateSignUp;

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // Set runs first, so the value is stored and bound even when the check below
                // fails, and the check runs again when the value is unchanged.
                Set(() => FirstName, ref _firstName, value);

                // First and last names share one validator, so both fields follow the same rule.
                if (!string.IsNullOrWhiteSpace(FirstName) && !CommonValidations.IsValidFirstOrLastName(FirstName))
                {
                    var errorList = new List<string>();
                    errorList.Add("FirstName");
                    ValidateSignUp?.Invoke(this, errorList);
                }
            }
        }
        public string LastName
        {
            get { return _lastName; }
            set
            {
                Set(() => LastName, ref _lastName, value);

                if (!string.IsNullOrWhiteSpace(LastName) && !CommonValidations.IsValidFirstOrLastName(LastName))
                {
                    var errorList = new List<string>();
                    errorList.Add("LastName");
                    ValidateSignUp?.Invoke(this, errorList);
                }
            }
        }
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                Set(() => EmailAddress, ref _emailAddress, value);

                // Blank or whitespace-only email skips the check and raises nothing.
                if (!string.IsNullOrWhiteSpace(EmailAddress) && !CommonValidations.IsValidEmail(EmailAddress))
                {
                    var errorList = new List<string>();
                    errorList.Add("EmailAddress");
                    ValidateSignUp?.Invoke(this, errorList);
                }
            }
        }

        #endregion

        public void Initialize()
        {
            // Empty strings skip every check, so resetting the form raises no ValidateSignUp
            // events.
            EmailAddress = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
        }
    }
}
