namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// control has a callback ability
    /// </summary>
    interface ICallBackable
    {
        //Is it callback mode
        bool IsCallBack { get; set; }  
        
        // CallBack impact Grid control ID (multiple)
        string CallBackTargets   { get; set; }    
    }
}
