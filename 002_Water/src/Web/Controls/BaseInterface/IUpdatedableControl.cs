using System.Collections.Generic;

namespace Water.Web.Controls.BaseInterface
{
    interface  IUpdatedableControl
    {
        /// <summary>
        /// Settings for controls that are refreshed after a callback.
        /// </summary>
        bool AutoUpdatedAfterCallBack { get; set; }

        //Whether the call back to refresh the screen
        bool IsUpdatedAfterCallBack { get; set; }

        /// <summary>
        /// during update prompt
        /// </summary>
        string DuringCallBackText { get; set; }       

        //Refresh the Render Mode
        UpdatedableControlRenderMode RenderMode { get; } 

        //The Callback should run script tags
        string UpdateJS { get; set; }        

        /// <summary>
        ///  update control after the callback list
        /// </summary>
        List<string> CallBackControls { get; set; }
    }
}
