using System.Collections.Generic;
using VTP.Model;

namespace syberia.Model
{
    /// <summary>
    /// The lookup lists loaded from the back end, kept for the screens that offer them.
    /// </summary>
    public static class AppData
    {
        public static List<StateNames> StateCodes { get; set; }
        public static List<Country> Countries { get; set; }
        public static List<PhoneCodesResponse> PhoneCodes { get; set; }
        public static List<GetCarRentalAgency> RentalAgencies { get; set; }
        public static List<TransactionDetails> TransactionList { get; set; }
    }
}
