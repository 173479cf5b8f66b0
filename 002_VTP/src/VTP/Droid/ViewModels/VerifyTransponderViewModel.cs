/*
 * Backs the transponder verification step. TransponderNumber is a bound property that raises
 * change notifications, and VerifyTransponderDetailsCommand, always enabled, navigates to
 * "RegistrationComplete". The number is neither checked nor sent anywhere here, so whatever is
 * entered leaves navigation unaffected.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;

namespace VTP.Droid.ViewModels
{
    public class VerifyTransponderViewModel : ViewModelBase
    {
        private readonly IUserDialogs _userDialogs;
        private readonly INavigationService _navigationService;
        private string _transponderNumber;

        public VerifyTransponderViewModel(IUserDialogs userDialogs, INavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _navigationService = navigationService;
            // The CanExecute delegate always returns true, so controls bound to this command are
            // never disabled.
            VerifyTransponderDetailsCommand = new RelayCommand(OnVerifyTransponderFilled, OnVerifyTransponderFilledCanExecute);
        }

        #region Commands

        private bool OnVerifyTransponderFilledCanExecute()
        {
            return true;
        }
        private void OnVerifyTransponderFilled()
        {
            _navigationService.NavigateTo("RegistrationComplete");
        }

        #endregion

        #region Binder Properties

        /// <summary>
        /// Kept as a string, so leading zeros in the entered number are preserved.
        /// </summary>
        public string TransponderNumber
        {
            get => _transponderNumber;
            set => Set(() => TransponderNumber, ref _transponderNumber, value);
        }

        #endregion

        #region Commands
        public RelayCommand VerifyTransponderDetailsCommand { get; set; }

        #endregion
    }
}
