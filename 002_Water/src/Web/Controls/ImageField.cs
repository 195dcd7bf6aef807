/*
 * Extends the standard ASP.NET image column with HeaderPrompt and FooterPrompt keys. When no
 * header or footer text is set, that text is looked up from its key through PromptProxy the first
 * time it is read, and then kept in the base text.
 */
using Water.Web.Controls.BaseInterface;
using Water.Resources.Globalize;
using Water.Web.Prompt;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
    /// <summary>
    /// 图片列
    /// </summary>
    public class ImageField : System.Web.UI.WebControls.ImageField, IDataControlFieldPrompt
    {
        #region  标题行提示 表格尾行提示
        private string headerPrpmpt;
        [ 
        System.ComponentModel.Browsable(true),
        GlobalizeCategory("PROMPT"),
        GlobalizeDescription("HeaderPrpmpt")
        ]
        public virtual string HeaderPrompt
        {
            get { return headerPrpmpt; }
            set { headerPrpmpt = value; }
        }

        private string footerPrompt;
        [ 
        System.ComponentModel.Browsable(true),
        GlobalizeCategory("PROMPT"),
        GlobalizeDescription("FooterPrompt")
        ]
        public virtual string FooterPrompt
        {
            get { return footerPrompt; }
            set { footerPrompt = value; }
        }

        public override string HeaderText
        {
            get
            {
                // Explicit HeaderText always wins. The prompt is used only when the base text is
                // null or empty and a key is set. The looked-up description is stored in
                // base.HeaderText, so later reads return it without another lookup unless the
                // lookup gave an empty string.
                if (string.IsNullOrEmpty(base.HeaderText)
                    && !string.IsNullOrEmpty(this.HeaderPrompt))
                {
                    base.HeaderText = PromptProxy.GetPromptDesc(this.HeaderPrompt);
                }
                return base.HeaderText;
            }
            set
            {
                base.HeaderText = value;
            }
        }

        public override string FooterText
        {
            get
            {
                // Follows the same rule as HeaderText: FooterPrompt fills an empty footer, and the
                // result is stored in base.FooterText.
                if (string.IsNullOrEmpty(base.FooterText)
                    && !string.IsNullOrEmpty(this.FooterPrompt))
                {
                    base.FooterText = PromptProxy.GetPromptDesc(this.FooterPrompt);
                }
                return base.FooterText;
            }
            set
            {
                base.FooterText = value;
            }
        }
        #endregion
    }
}
