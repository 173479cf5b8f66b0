using System;

namespace syberia.Model
{
    /// <summary>
    /// Property names are the JSON names of the back end's requests and replies.
    /// </summary>
    public class BaseApiRequest
    {
        public string Guid { get; set; }
    }

    /// <summary>
    /// A failed reply whose Message contains "M004" means the session Guid is unknown or expired.
    /// </summary>
    public class BaseApiResponse
    {
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// IsEnrollment is true while the trip is only reserved; AccountNumber comes with the pickup.
    /// </summary>
    public class LoginResponse : BaseApiResponse
    {
        public string Guid { get; set; }
        public bool? IsEnrollment { get; set; }
        public uint? AccountNumber { get; set; }
    }

    public class IsSocialAccountAvailableResponse : BaseApiResponse
    {
        public bool IsAvailable { get; set; }
    }

    public class TripStatusResponse : BaseApiResponse
    {
        public int ShortTripId { get; set; }
        public DateTime? EstimatedEndDate { get; set; }
    }

    /// <summary>
    /// Either OldPassword, or DeviceId and Qualifier of an enrolled device, prove the caller.
    /// </summary>
    public class ChangePasswordRequest : BaseApiRequest
    {
        public string NewPassword { get; set; }
        public string OldPassword { get; set; }
        public string DeviceId { get; set; }
        public string Qualifier { get; set; }
    }

    public class ChangeUsernameRequest : BaseApiRequest
    {
        public string NewUserName { get; set; }
        public string Password { get; set; }
        public string DeviceId { get; set; }
        public string Qualifier { get; set; }
    }

    public class BiometricLoginRequest
    {
        public string AccountNumber { get; set; }
        public string UserName { get; set; }
        public string DeviceId { get; set; }
        public string Figure { get; set; }
    }

    public class ForgotUsername_PasswordRequest
    {
        public string EmailAddress { get; set; }
    }

    public class ForgotPasswordRequest : ForgotUsername_PasswordRequest
    {
        public string BrowserType { get; set; }
        public string ClientIp { get; set; }
        public string OperatingSystem { get; set; }
    }

    public class ReserveTripDetails
    {
        public int TripId { get; set; }
        public string TripUuid { get; set; }
    }

    /// <summary>
    /// CardNumber holds the card tokenizer's token once the card is tokenized; CardType is one of
    /// "VISA", "MC", "DISC", "AMEX".
    /// </summary>
    public class CCPaymentDetails
    {
        public string CardNumber { get; set; }
        public DateTime CardExpirationDate { get; set; }
        public string CardType { get; set; }
        public string NameOnCard { get; set; }
        public string ZipCode { get; set; }
        public bool IsToken { get; set; }
    }
}
