/*
 * Marks an analytics record as an ordinary event or an error.
 */
namespace syberia.Model
{
    public enum AnalyticType
    {
        Event,
        Error
    }
}
