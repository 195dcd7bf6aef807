using System;
using System.Web;
using System.Web.UI;

namespace Water.Web
{
    /// <summary>
    /// method not exection prerender event delegate method
    /// </summary>
    public delegate void PreRenderPackager(HtmlTextWriter write);

    /// <summary>
    /// Chooses how an ajax method's result is shaped for the client.
    /// </summary>
    public enum ReturnType
    {
        OnlyValue ,     
        Array ,
        JSON ,
        ArrayInArray,
        JSONInArray
    }
}
