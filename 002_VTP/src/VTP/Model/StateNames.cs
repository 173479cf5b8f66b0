/*
 * One entry of the state list: a name and its abbreviation.
 */
namespace VTP.Model
{
    public class StateNames
    {
        public string StateName { get; set; }
        public string StateAbbr { get; set; }
    }
}
