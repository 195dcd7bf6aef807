/*
 * Adds to header and footer prompts a summary function, collected double values, and formatted
 * aggregate output.
 */
using System.Collections.Generic;

namespace Water.Web.Controls.BaseInterface
{
    interface IDataControlFieldEx : IDataControlFieldPrompt
    {
        SummaryType SummaryFunction { get; set; }

        string GetFormatAggregateDataValue(System.Web.UI.Control control);

        System.Collections.Generic.IList<double> Values { get; }
    }
}
