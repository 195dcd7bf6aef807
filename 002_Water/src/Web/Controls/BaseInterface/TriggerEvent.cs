namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// To trigger an event
    /// </summary>
    public enum TriggerEvent
    {
        /// <summary>
        /// Only the change event exists.
        /// </summary>
        change,
    }
}
