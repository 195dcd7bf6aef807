namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// whether to use automatic query
    /// </summary>
    public interface IAutoQuery
    {
         /// <summary>
         /// When true, the control runs its query automatically.
         /// </summary>
         bool AutoQuery { get; set; }    
    } 
}
