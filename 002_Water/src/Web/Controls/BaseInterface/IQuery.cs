using System.Collections.Generic;

namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// query control interface
    /// </summary>
    public interface IQuery
    {
        //assigned query objects that can be assigned multiple, split up
        string QueryTarget { get; set; }
       
        //assigned query object (multiple separated by commas between)
        List<string> QuerySource { get; set; }        
    }
}
