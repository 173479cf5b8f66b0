/*
 * Holds the payment form's fields, detects the card type as the number is typed and reports
 * invalid fields through ValidatePaymentInfo. PaymentDetailsCommand can run only while
 * IsUserAgreementChecked is true, and it navigates to the transponder check page. Unlike the other
 * fields, ExpiryYear reports on every set and sends "ExpiryYearValid" when the value passes or is
 * null, so listeners can clear an earlier error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using syberia.Helpers;
using GalaSoft.MvvmLight.Views;

namespace VTP.Droid.ViewModels
{
	public class PaymentViewModel : ViewModelBase
	{
		#region Feilds

		private readonly IUserDialogs _userDialogs;
		private readonly INavigationService _navigationService;
		string _creditCardNumber;
		string _expiryYear;
		string _expiryMonth;
		bool _isUserAgreementChecked;

		#endregion

		#region Commands
		public RelayCommand PaymentDetailsCommand { get; set; }
		#endregion

		#region Constructor
		public PaymentViewModel(IUserDialogs userDialogs,  INavigationService navigationService)
		{
			_userDialogs = userDialogs;
			_navigationService = navigationService;

			// Starts checked, so the command can run from construction until Initialize sets the
			// flag to false.
			IsUserAgreementChecked = true;

			PaymentDetailsCommand = new RelayCommand(OnPaymentDetailsFilled, OnPaymentDetailsFilledCanExecute);
		}
		#endregion

		#region Methods

		public event System.EventHandler<System.Collections.Generic.List<string>> ValidatePaymentInfo;

		void OnValidateCreditCard()
		{
			// Null or empty numbers return before detection, so no type or error event is raised
			// for a cleared field.
			if (string.IsNullOrEmpty(CreditCardNumber))
			{
				return;
			}
			// Takes the first entry in Constants.CreditCardRegex whose pattern matches; First
			// throws when nothing matches, so CardType.None is reached only if some entry for it
			// matches the input.
			var cardType = Constants.CreditCardRegex.Where(s => Regex.IsMatch(CreditCardNumber, s.Value)).Select(s => s.Key).First();
			// Listeners get the detected type on every non-empty set, even when it is None, before
			// any error is reported.
			CreditCardTypeChanged?.Invoke(this, cardType);
            if (cardType == CardType.None)
            {
				var errorList = new List<string>();
				errorList.Add("CreditCardNumber");
				ValidatePaymentInfo?.Invoke(this, errorList);
			}
		}

		bool OnPaymentDetailsFilledCanExecute()
		{
			return IsUserAgreementChecked;
		}

		void OnPaymentDetailsFilled()
		{
			_navigationService.NavigateTo(VtpViewModelLocator.VerifyTransponderPageKey);
		}
		#endregion
		#region Properties

		public event System.EventHandler<CardType> CreditCardTypeChanged;

		public string CreditCardNumber
		{
			get { return _creditCardNumber; }
			set
			{
				Set(() => CreditCardNumber, ref _creditCardNumber, value);
				OnValidateCreditCard();
			}
		}
		public string ExpiryYear
		{
			get { return _expiryYear; }
			set
			{
				Set(() => ExpiryYear, ref _expiryYear, value);
				var errorList = new List<string>();
				// Null skips the check and falls to the else branch, so the null set by Initialize
				// reports "ExpiryYearValid".
				if (ExpiryYear != null && !CommonValidations.IsValidCCYear(ExpiryYear))
                {
					errorList.Add("ExpiryYear");
                } 
				else 
				{
					errorList.Add("ExpiryYearValid");
				}
				ValidatePaymentInfo?.Invoke(this, errorList);
			}
		}
		public string ExpiryMonth
		{
			get { return _expiryMonth; }
			set
			{
				Set(() => ExpiryMonth, ref _expiryMonth, value);
				// Only null skips the check; an empty string is still passed to IsValidCCMonth.
				if (ExpiryMonth != null && !CommonValidations.IsValidCCMonth(ExpiryMonth))
				{
					var errorList = new List<string>();
					errorList.Add("ExpiryMonth");
					ValidatePaymentInfo?.Invoke(this, errorList);
				}
			}
		}

		public bool IsUserAgreementChecked
		{
			get { return _isUserAgreementChecked; }
			set
			{
				Set(() => IsUserAgreementChecked, ref _isUserAgreementChecked, value);
				// The constructor sets the flag before the command exists.
				PaymentDetailsCommand?.RaiseCanExecuteChanged();
			}
		}

		#endregion

		/// <summary>
		/// The empty card number returns early from detection, and clearing the agreement flag
		/// disables PaymentDetailsCommand.
		/// </summary>
		public void Initialize()
		{
			CreditCardNumber = string.Empty;
			ExpiryMonth = null;
			ExpiryYear = null;
			IsUserAgreementChecked = false;
		}
	}
}
