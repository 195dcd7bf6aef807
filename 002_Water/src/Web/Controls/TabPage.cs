using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
    /// <summary>
    /// 选项卡页：TabControl 的一个页签。Contain 页签的内容写在它的里面。
    /// </summary>
    [ToolboxItem(false)]
    public class TabPage : Panel
    {
        private int index;
        private bool selected;
        private string title;
        private string titleImageUrl;
        private string navigateUrl;
        private TabNavigateType navigateType = TabNavigateType.Contain;
        private bool allowTargetInBlank;

        /// <summary>
        /// 页签的序号，由 TabControl 在渲染时设置
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string TitleImageUrl
        {
            get { return titleImageUrl; }
            set { titleImageUrl = value; }
        }

        public string NavigateUrl
        {
            get { return navigateUrl; }
            set { navigateUrl = value; }
        }

        public TabNavigateType NavigateType
        {
            get { return navigateType; }
            set { navigateType = value; }
        }

        public bool AllowTargetInBlank
        {
            get { return allowTargetInBlank; }
            set { allowTargetInBlank = value; }
        }

        /// <summary>
        /// The pane's id is the TabControl's client id plus "_tab_c_" and the index, which doTab
        /// finds. Only the selected pane shows at first.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.Parent.ClientID + "_tab_c_" + this.Index);
            if (!this.Selected)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// A Contain tab shows its own controls, an Iframe tab an iframe that doTab points at
        /// NavigateUrl (at once when selected), and an Ajax tab stays empty until doTab fills it.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (TabNavigateType.Contain == this.NavigateType)
            {
                base.RenderContents(writer);
            }
            else if (TabNavigateType.Iframe == this.NavigateType)
            {
                if (this.Selected && !string.IsNullOrEmpty(this.NavigateUrl))
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.NavigateUrl);
                writer.AddAttribute("frameborder", "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.AddAttribute(HtmlTextWriterAttribute.Height, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
                writer.RenderEndTag();
            }
        }
    }

    /// <summary>
    /// The tabs of a TabControl (&lt;Tabs&gt; in markup).
    /// </summary>
    [ToolboxItem(false)]
    public class TabPageItemCollection : System.Collections.Generic.List<TabPage>
    {
    }
}
