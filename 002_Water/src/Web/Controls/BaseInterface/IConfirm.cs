namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// receive pop access support
    /// </summary>
    interface IConfirm
    {
        //  system configuration to support Confirm
        bool  IsConfirm  { get; set; }       
        // turn on pop window containing the contents of the text 
        string  ConfirmText  { get; set; }     
    }
}
