/*
 * Two fixed codes, 400 and 401, kept distinct so callers can tell them apart.
 */
namespace VTP.Droid.Models
{
    public enum BaseIdActivityForResult
    {
        LocateVm = 400,
        TripEstimatedDates = 401
    }
}
