/*
 * Extends the standard bound column in three ways. Header and footer text fall back to prompt
 * descriptions from PromptProxy. Each bound cell's value is parsed to a double and kept in Values,
 * and GetFormatAggregateDataValue reduces Values by SummaryFunction for the footer. ListView
 * clears Values when a new data binding starts, so the aggregate covers only the rows of one
 * binding.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using Water.Web.Controls.BaseInterface;
using Water.Web.Prompt;

namespace Water.Web.Controls
{
    /// <summary>
    /// A bound column that can be spread over the matrix columns, take its header and footer from
    /// prompts, and aggregate its numbers in the footer.
    /// </summary>
    public class BoundField : System.Web.UI.WebControls.BoundField, IDataControlFieldEx
    {
        private bool matrixColumn = false;
        [DefaultValue(false)]
        public bool MatrixColumn
        {
            get { return matrixColumn; }
            set { matrixColumn = value; }
        }

        private SummaryType summaryFunction = SummaryType.No;
        [DefaultValue(SummaryType.No)]
        public SummaryType SummaryFunction
        {
            get { return summaryFunction; }
            set { summaryFunction = value; }
        }

        private string headerPrompt;
        public virtual string HeaderPrompt
        {
            get { return headerPrompt; }
            set { headerPrompt = value; }
        }

        private string footerPrompt;
        public virtual string FooterPrompt
        {
            get { return footerPrompt; }
            set { footerPrompt = value; }
        }

        public override string HeaderText
        {
            get
            {
                // Explicit HeaderText wins. Otherwise the prompt's description is stored into
                // base.HeaderText on the first read, so later reads skip the lookup, and a later
                // change of HeaderPrompt no longer shows.
                if (string.IsNullOrEmpty(base.HeaderText) && !string.IsNullOrEmpty(this.HeaderPrompt))
                    base.HeaderText = PromptProxy.GetPromptDesc(this.HeaderPrompt);
                return base.HeaderText;
            }
            set { base.HeaderText = value; }
        }

        public override string FooterText
        {
            get
            {
                // Same fallback and the same storing as HeaderText, driven by FooterPrompt.
                if (string.IsNullOrEmpty(base.FooterText) && !string.IsNullOrEmpty(this.FooterPrompt))
                    base.FooterText = PromptProxy.GetPromptDesc(this.FooterPrompt);
                return base.FooterText;
            }
            set { base.FooterText = value; }
        }

        private List<double> values = new List<double>();
        /// <summary>
        /// The numbers of the column, gathered as its rows bind.
        /// </summary>
        public IList<double> Values
        {
            get { return values; }
        }

        protected override void OnDataBindField(object sender, System.EventArgs e)
        {
            base.OnDataBindField(sender, e);
            double value;
            // The value is read from the row's naming container and parsed in the current culture.
            // Null or text that does not parse is skipped, so Count counts only numeric cells.
            if (double.TryParse(System.Convert.ToString(GetValue(((Control)sender).NamingContainer)), out value))
                values.Add(value);
        }

        /// <summary>
        /// The aggregate of Values, formatted with DataFormatString.
        /// </summary>
        public string GetFormatAggregateDataValue(Control control)
        {
            double result;
            switch (SummaryFunction)
            {
                // With no values, Sum and Count give 0 rather than an empty string.
                case SummaryType.Sum: result = values.Sum(); break;
                case SummaryType.Count: result = values.Count; break;
                default:
                    // Average, Max and Min throw on an empty sequence, so an empty column gives an
                    // empty footer here instead.
                    if (values.Count == 0) return string.Empty;
                    if (SummaryFunction == SummaryType.Average) result = values.Average();
                    else if (SummaryFunction == SummaryType.Max) result = values.Max();
                    else result = values.Min();
                    break;
            }
            if (string.IsNullOrEmpty(DataFormatString)) return result.ToString(CultureInfo.CurrentCulture);
            // The format is applied to the double: "{0:N2}" on a sum of 1234.5 gives "1,234.50"
            // under an en-US culture.
            return string.Format(CultureInfo.CurrentCulture, DataFormatString, result);
        }
    }
}
