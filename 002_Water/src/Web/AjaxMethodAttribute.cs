using System;

namespace Water.Web
{
    /// <summary>
    /// Marks a public method that AjaxReflection may call for a script.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }
}
