using syberia.Helpers;
using syberia.Model;
using VTP.ViewModels;

namespace VTP.Model
{
    /// <summary>
    /// The customer the screens work on: what the sign-up steps captured, and what the back end
    /// last said about the account. Every Set method accepts null, which forgets that part.
    /// </summary>
    public class CurrentCustomer
    {
        public CreateAccountViewModel CreateAccountViewModel { get; private set; }
        public UsernameAndPasswordViewModel UsernameAndPasswordViewModel { get; private set; }
        public ContactInfoViewModel ContactInfoViewModel { get; private set; }
        public TripInfoViewModel TripInfoViewModel { get; private set; }
        public CCPaymentDetails PaymentDetails { get; private set; }
        public ReserveTripDetails ReserveTripDetails { get; private set; }
        public SearchCustomerResponse SearchCustomerResponse { get; private set; }
        public CustomerSummary AccountSummary { get; private set; }
        public GetAlertsResponse GetAlertsResponse { get; private set; }
        public SignInType SignInType { get; set; }
        public CurrentUserType CurrentUserType { get; set; }

        public void SetCreateAccountDetails(CreateAccountViewModel details) => CreateAccountViewModel = details;

        public void SetUsernameAndPasswordForAccount(UsernameAndPasswordViewModel credentials) => UsernameAndPasswordViewModel = credentials;

        public void SetContactForCustomer(ContactInfoViewModel contact) => ContactInfoViewModel = contact;

        public void SetTripInfoForCustomer(TripInfoViewModel trip) => TripInfoViewModel = trip;

        public void SetCreditCardDetails(CCPaymentDetails card) => PaymentDetails = card;

        public void SetReserveTripDetails(ReserveTripDetails reservation) => ReserveTripDetails = reservation;

        public void SetCloseAccountSearch(SearchCustomerResponse search) => SearchCustomerResponse = search;

        /// <summary>
        /// The sign-in reply is not kept: no screen reads it.
        /// </summary>
        public void SetLoginAccountInfo(LoginResponse login)
        {
        }

        public void SetAccountSummary(CustomerSummary summary) => AccountSummary = summary;

        public void SetAccountAlerts(GetAlertsResponse alerts) => GetAlertsResponse = alerts;
    }
}
