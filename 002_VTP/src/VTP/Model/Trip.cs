using System;
using syberia.Model;

namespace VTP.Model
{
    /// <summary>
    /// Creates the account and reserves its trip. Username and Password, or SocialUserID, are the
    /// credentials of the new account.
    /// </summary>
    public class ReserveTrip : BaseApiRequest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string SocialUserID { get; set; }
        public string DayPhone { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryCode { get; set; }
        public string PhoneCountryCode { get; set; }
        public string CustomerType { get; set; }
        public string PostalCode { get; set; }
        public TripInformation TripInfo { get; set; }
        public CCPaymentDetails CardDetails { get; set; }
    }

    public class TripInformation
    {
        public string RentalAgency { get; set; }
        public DateTime EstimatedPickupDate { get; set; }
        public DateTime EstimatedEndDate { get; set; }
    }

    public class ReserveAndStartTrip : BaseApiResponse
    {
        public int ShortTripId { get; set; }
        public string TripUuid { get; set; }
    }

    public class ModifyTripInfoForReservedCustomer : BaseApiRequest
    {
        public string RentalAgency { get; set; }
        public DateTime EstimatedPickupDate { get; set; }
        public DateTime EstimatedEndDate { get; set; }
    }

    /// <summary>
    /// Moves the return date of an active trip; a RentalAgency code, when sent, replaces the agency.
    /// </summary>
    public class ExtendTrip : BaseApiRequest
    {
        public DateTime EstimatedEndDate { get; set; }
        public string RentalAgency { get; set; }
    }

    /// <summary>
    /// TransponderNumber, when set, is the hang tag scanned at the pick-up point, to be paired with
    /// the trip.
    /// </summary>
    public class IsTransponderAssignedRequest : BaseApiRequest
    {
        public int ShortTripId { get; set; }
        public string TripUuid { get; set; }
        public string TransponderNumber { get; set; }
    }

    /// <summary>
    /// IsAssigned turns true once the transponder of the trip has been picked up.
    /// </summary>
    public class IsTransponderAssignedResponse : BaseApiResponse
    {
        public bool IsAssigned { get; set; }
    }

    /// <summary>
    /// The reservation of the session's account; CardNumber is masked but for its last four
    /// characters.
    /// </summary>
    public class GetReservationInfoResponse : BaseApiResponse
    {
        public int ShortTripId { get; set; }
        public string TripUuid { get; set; }
        public string ReservationStatus { get; set; }
        public string RentalAgency { get; set; }
        public DateTime EstimatedPickupDate { get; set; }
        public DateTime EstimatedEndDate { get; set; }
        public string CardNumber { get; set; }
        public string CardType { get; set; }
        public DateTime CardExpirationDate { get; set; }
        public string NameOnCard { get; set; }
    }

    /// <summary>
    /// Looks up a closed trip by its reservation number and the account's e-mail.
    /// </summary>
    public class SearchCustomerRequest
    {
        public string Email { get; set; }
        public int TripId { get; set; }
    }

    public class PriorCustomer
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneCountryCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryCode { get; set; }
        public string ZipCode { get; set; }
    }

    public class SearchCustomerResponse : BaseApiResponse
    {
        public PriorCustomer VTPPriorCustomer { get; set; }
    }
}
