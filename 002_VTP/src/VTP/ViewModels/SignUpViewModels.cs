using System;
using syberia.Model;

namespace VTP.ViewModels
{
    /// <summary>
    /// What the sign-up screens capture, step by step, for the reservation request.
    /// </summary>
    public class CreateAccountViewModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string SocialUserID { get; set; }
        public SignUpType SignUpType { get; set; }
    }

    public class UsernameAndPasswordViewModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Country is the three-letter code; State is the state abbreviation; PhoneCountryCode is the
    /// dial code without "+".
    /// </summary>
    public class ContactInfoViewModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string PhoneCountryCode { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
    }

    /// <summary>
    /// RentalCompany is the agency code.
    /// </summary>
    public class TripInfoViewModel
    {
        public string RentalCompany { get; set; }
        public DateTime ArrivalDate { get; set; }
        public DateTime ReturnDate { get; set; }
    }
}
