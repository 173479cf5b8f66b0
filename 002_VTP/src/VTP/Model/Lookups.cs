using System.Collections.Generic;
using syberia.Model;

namespace VTP.Model
{
    /// <summary>
    /// CountryCode has three letters ("USA", "CAN").
    /// </summary>
    public class Country
    {
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// One entry of the app's asset country_code.json, hence the lower-case names.
    /// </summary>
    public class PhoneCodesResponse
    {
        public string name { get; set; }
        public string dial_code { get; set; }
        public string code { get; set; }
    }

    public class GetCarRentalAgency
    {
        public string RentalAgency { get; set; }
        public string RentalAgencyCode { get; set; }
    }

    /// <summary>
    /// The state list also opens an anonymous session: Guid is the new session Guid.
    /// </summary>
    public class GetStateCodeResponse : BaseApiResponse
    {
        public List<StateNames> StateCodes { get; set; }
        public string Guid { get; set; }
    }

    public class GetCountryCodeResponse : BaseApiResponse
    {
        public List<Country> CountryCodes { get; set; }
    }

    public class GetRentalAgencyResponse : BaseApiResponse
    {
        public List<GetCarRentalAgency> RentalAgencies { get; set; }
    }
}
