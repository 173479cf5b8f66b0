using System;
using System.Collections.Generic;
using syberia.Model;

namespace VTP.Model
{
    /// <summary>
    /// The account as the back end sees it now. ReservationStatus is "R" reserved, "S" active
    /// (transponder picked up) or "C" closed. CreditCardNumber is masked but for its last four
    /// characters.
    /// </summary>
    public class CustomerSummary
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public uint? AccountNumber { get; set; }
        public decimal Balance { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EstimatedEndDate { get; set; }
        public string TransponderNumber { get; set; }
        public string LicensePlate { get; set; }
        public string LicenseState { get; set; }
        public string RentalAgency { get; set; }
        public string ReservationStatus { get; set; }
        public string CreditCardNumber { get; set; }
        public string CreditCardType { get; set; }
        public DateTime CreditCardExpiration { get; set; }
        public string BillingPostalCode { get; set; }
        public string DayPhone { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
    }

    public class GetCustomerDetailsRequest : BaseApiRequest
    {
    }

    public class GetCustomerAccountSummary : BaseApiResponse
    {
        public CustomerSummary VTPCustomer { get; set; }
    }

    public class EmptyRequestWithGuid : BaseApiRequest
    {
    }

    /// <summary>
    /// Link names the fix the alert asks for ("UPDATE_PAYMENT", "UPDATE_VEHICLE") or is "NONE";
    /// AlertType is "low", "medium", "high", "critical" or "notification".
    /// </summary>
    public class Alert
    {
        public string AlertType { get; set; }
        public string Text { get; set; }
        public string Detail { get; set; }
        public string Link { get; set; }
        public DateTime AlertDate { get; set; }
    }

    public class GetAlertsResponse : BaseApiResponse
    {
        public List<Alert> AlertList { get; set; }
        public int AlertCount { get; set; }
    }

    /// <summary>
    /// One posted toll: where and when it was driven, when it was posted, what it cost.
    /// </summary>
    public class TransactionDetails
    {
        public DateTime PostedDate { get; set; }
        public string Location { get; set; }
        public decimal Amount { get; set; }
    }

    public class GetTransactionsRequest : BaseApiRequest
    {
    }

    public class GetTransactionListResponse : BaseApiResponse
    {
        public List<TransactionDetails> TollTransDetails { get; set; }
    }

    /// <summary>
    /// A null field keeps the stored value.
    /// </summary>
    public class UpdateContactInfo : BaseApiRequest
    {
        public string Email { get; set; }
        public string DayPhone { get; set; }
        public string PhoneCountryCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
    }

    public class UpdateVehicleInfo : BaseApiRequest
    {
        public string LicensePlate { get; set; }
        public string LicenseState { get; set; }
    }

    /// <summary>
    /// The card fields of CCPaymentDetails, sent with the session of a signed-in customer.
    /// </summary>
    public class CCPaymentDetailsForExistingCustomer : CCPaymentDetails
    {
        public string Guid { get; set; }
    }

    public class EnrollDeviceRequest : BaseApiRequest
    {
        public string DeviceId { get; set; }
        public string DeviceDesc { get; set; }
        public string NotificationToken { get; set; }
    }

    public class UserNameAvailable : BaseApiRequest
    {
        public string UserName { get; set; }
    }

    public class IsSocialAccountAvailableRequest : BaseApiRequest
    {
        public string Email { get; set; }
        public string SocialId { get; set; }
    }
}
