/*
 * Backs the password step of a form. Credentials and ConfirmCredentials are bound properties that
 * raise change notifications through MVVM Light's Set. Each non-blank value that fails
 * CommonValidations.IsValidPassword fires ValidateCredential with the failing property's name.
 * CredentialsDetailsCommand is always enabled and navigates to the "ContactInformation" page. The
 * two values are not compared with each other here.
 */
using Acr.UserDialogs;
using syberia.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using System;
using System.Collections.Generic;

namespace VTP.Droid.ViewModels
{
    public class PwdDetailsViewModel : ViewModelBase
    {
        private readonly IUserDialogs _userDialogs;
        private readonly INavigationService _navigationService;

        private string _credentials;
        private string _confirmCredentials;

        /// <summary>
        /// The list holds the name of the one property that failed, either "Credentials" or
        /// "ConfirmCredentials". Nothing is raised when a value becomes valid, so the view must
        /// clear its own error state.
        /// </summary>
        public event EventHandler<List<string>> ValidateCredential;

        public PwdDetailsViewModel(IUserDialogs userDialogs, INavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _navigationService = navigationService;
            CredentialsDetailsCommand = new RelayCommand(OnCredentialsDetailsFilled, OnCredentialsDetailsFilledCanExecute);
        }

        #region Commands

        public RelayCommand CredentialsDetailsCommand { get; set; }
        private bool OnCredentialsDetailsFilledCanExecute()
        {
            return true;
        }
        private void OnCredentialsDetailsFilled()
        {
            _navigationService.NavigateTo("ContactInformation");
        }

        #endregion Commands

        #region Binder Properties

        public string Credentials
        {
            get => _credentials;
            set
            {
                // Set runs first, so the value is stored and bound views are notified even when it
                // fails validation; blank input skips the check.
                Set(() => Credentials, ref _credentials, value);
                if (!string.IsNullOrWhiteSpace(Credentials) && !CommonValidations.IsValidPassword(Credentials))
                {
                    var list = new List<string> { "Credentials" };
                    ValidateCredential?.Invoke(this, list);
                }
            }
        }

        public string ConfirmCredentials
        {
            get => _confirmCredentials;
            set
            {
                // Same rule as Credentials, but it reports "ConfirmCredentials".
                Set(() => ConfirmCredentials, ref _confirmCredentials, value);
                if (!string.IsNullOrWhiteSpace(ConfirmCredentials) && !CommonValidations.IsValidPassword(ConfirmCredentials))
                {
                    var list = new List<string> { "ConfirmCredentials" };
                    ValidateCredential?.Invoke(this, list);
                }
            }
        }

        #endregion Binder Properties
    }
}
