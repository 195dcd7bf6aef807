/*
 * Aggregate kinds for summaries; No is zero, so default values are No.
 */
namespace Water.Web.Controls
{
    public enum SummaryType
    {
        No = 0,
        Sum, 
        Average,
        Max,
        Min,
        Count
    }
}
