/*
 * Backs the trip-details step. Bound properties for return date, drop-off time, rental car company
 * and trip reason raise change notifications through Set. TravelReasonCommand flips
 * IsTravelReasonBusiness and then raises TravelReasonChanged with the new value.
 * TripInfoDetailsCommand is always enabled and navigates to "PaymentInformation". Dates and times
 * are kept as strings, with no parsing or checks here.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using System;

namespace VTP.Droid.ViewModels
{
    public class TripInfoViewModel : ViewModelBase
    {
        private readonly IUserDialogs _userDialogs;
        private readonly INavigationService _navigationService;
        private bool _isReasonForTripChecked;
        private string _returnDate;
        private string _dropOffTime;
        private string _rentalCarCompany;
        private bool _isTravelReasonBusiness;

        public event EventHandler<bool> TravelReasonChanged;

        public TripInfoViewModel(IUserDialogs userDialogs, INavigationService navigationService)
        {
            _userDialogs = userDialogs;
            _navigationService = navigationService;
            TripInfoDetailsCommand = new RelayCommand(OnTripDetailsFilled, OnTripDetailsFilledCanExecute);
            TravelReasonCommand = new RelayCommand(OnTravelReasonChanged);
        }

        private void OnTravelReasonChanged()
        {
            // The toggle goes through the property setter, so bindings are notified before the
            // event fires. Starting from false, the first call sets true and reports true.
            IsTravelReasonBusiness = !IsTravelReasonBusiness;
            TravelReasonChanged?.Invoke(this, IsTravelReasonBusiness);
        }


        #region Commands

        /// <summary>
        /// Always true, so the command is never disabled.
        /// </summary>
        private bool OnTripDetailsFilledCanExecute()
        {
            return true;
        }
        private void OnTripDetailsFilled()
        {
            _navigationService.NavigateTo("PaymentInformation");
        }

        #endregion

        #region Binder Properties

        public bool IsReasonForTripChecked
        {
            get => _isReasonForTripChecked;
            set => Set(() => IsReasonForTripChecked, ref _isReasonForTripChecked, value);
        }

        public string ReturnDate
        {
            get => _returnDate;
            set => Set(() => ReturnDate, ref _returnDate, value);
        }

        public string DropOffTime
        {
            get => _dropOffTime;
            set => Set(() => DropOffTime, ref _dropOffTime, value);
        }

        public string RentalCarCompany
        {
            get => _rentalCarCompany;
            set => Set(() => RentalCarCompany, ref _rentalCarCompany, value);
        }
        public bool IsTravelReasonBusiness
        {
            get => _isTravelReasonBusiness;
            set => Set(() => IsTravelReasonBusiness, ref _isTravelReasonBusiness, value);
        }
        #endregion

        #region Commands
        public RelayCommand TripInfoDetailsCommand { get; set; }
        public RelayCommand TravelReasonCommand { get; set; }

        #endregion
    }
}
