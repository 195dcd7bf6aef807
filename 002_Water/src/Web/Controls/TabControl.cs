/*
 * Renders a tab strip as an outer div holding a header row of per-tab spans, a title bar, and a
 * content area containing each TabPage. Tabs come from the Tabs collection declared in markup.
 * PerformDataBinding appends one more TabPage per data item by reading, through the field-name
 * properties, values from that item. CreateChildControls instantiates HeaderTemplate into a
 * TabsHeaderTemplatecontainer, which RenderTitleBar later parents and renders. OnPreRender
 * registers the embedded script and stylesheet. The rendered onclick handlers call doTab with the
 * tab index, the control's ClientID and a mode number, and element ids are built from ClientID
 * plus the tab index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Water.Resources.Globalize;
namespace Water.Web.Controls
{
    /// <summary>
    /// 图片选项卡控件
    /// </summary>
    [ToolboxData("<{0}:TabControl runat=server></{0}:TabControl>")]
    [ParseChildren(true)]
    [System.ComponentModel.Designer(typeof(System.Web.UI.Design.ContainerControlDesigner))]
    public class TabControl : System.Web.UI.WebControls.DataBoundControl
    {
        /// <summary>
        /// 标准页签之间的对齐方式
        /// </summary>
        private System.Web.UI.WebControls.TextAlign tabsAlign = TextAlign.Left;
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(TextAlign.Left),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("TabsAlign")
        ]
        public TextAlign TabsAlign
        {
            // Picks the header class tabs_header_l or tabs_header_r in RenderContents.
            // RenderTitleBar reads it, reversed, to place the title items on the opposite side,
            // and TabsHeaderTemplatecontainer reads it for its own class.
            get { return tabsAlign; }
            set { tabsAlign = value; }
        }



        /// <summary>
        /// 标准页签标题栏上没有页签位置的文本
        /// </summary>
        private string titleText;
        /// <summary>
        /// 标准页签标题栏上没有页签位置的文本
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("TitleText")
        ]
        public virtual string TitleText
        {
            get { return titleText; }
            set { titleText = value; }
        }



        /// <summary>
        /// 标准页签标题栏上没有页签位置的图片链接
        /// </summary>
        private string titleImageUrl = "~/Resources/Default/Images/Layout/info.gif";
        /// <summary>
        /// 标准页签标题栏上没有页签位置的图片链接
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue("~/Resources/Default/Images/Layout/info.gif"),
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Editor("System.Web.UI.Design.ImageUrlEditor",
        typeof(System.Drawing.Design.UITypeEditor)),
        GlobalizeDescription("TitleImageUrl")
        ]
        public virtual string TitleImageUrl
        {
            // Because this defaults to an image path, the title bar renders even when TitleText is
            // empty. Setting it to an empty string while TitleText is also empty makes
            // RenderTitleBar write nothing, including the header template.
            get { return titleImageUrl; }
            set { titleImageUrl = value; }
        }


        TabPageItemCollection tabs;
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Data"),
        PersistenceMode(PersistenceMode.InnerProperty),
        System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.CollectionConverter)),
        System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
        System.ComponentModel.NotifyParentProperty(true),
        GlobalizeDescription("Items")
        ]
        public TabPageItemCollection Tabs
        {
            get
            {
                // The collection is created on first read, so markup-declared tabs and data-bound
                // tabs land in the same collection. Assigning null makes the next read start a new
                // empty one.
                if (tabs == null)
                    tabs = new TabPageItemCollection();

                return tabs;
            }
            set { tabs = value; }
        }
        string titleField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("TitleField")
        ]
        public string TitleField
        {
            // Holds the name of the data-item property read into TabPage.Title during binding. A
            // null or empty name leaves that TabPage property unset; the other field-name
            // properties below follow the same rule.
            get { return titleField; }
            set { titleField = value; }
        }
        string selectedField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("SelectedField")
        ]
        public string SelectedField
        {
            // A bound value counts as selected only when the property's string value is exactly
            // "1".
            get { return selectedField; }
            set { selectedField = value; }
        }
        string titleImageUrlField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("TitleImageUrlField")
        ]
        public string TitleImageUrlField
        {
            get { return titleImageUrlField; }
            set { titleImageUrlField = value; }
        }
        string navigateUrlField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("NavigateUrlField")
        ]
        public string NavigateUrlField
        {
            get { return navigateUrlField; }
            set { navigateUrlField = value; }
        }
        string allowTargetInBlankField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("AllowTargetInBlankField")
        ]
        public string AllowTargetInBlankField
        {
            // As with SelectedField, only the exact string "1" turns AllowTargetInBlank on.
            get { return allowTargetInBlankField; }
            set { allowTargetInBlankField = value; }
        }
        string navigateTypeField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("NavigateTypeField")
        ]
        public string NavigateTypeField
        {
            // The bound string "0", "1" or "2" picks Contain, Iframe or Ajax; PerformDataBinding
            // shows the fallback.
            get { return navigateTypeField; }
            set { navigateTypeField = value; }
        }
        string heightField;
        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Browsable(true),
        GlobalizeDescription("HeightField")
        ]
        public string HeightField
        {
            // The bound value must be a whole number of pixels for the tab's Height.
            get { return heightField; }
            set { heightField = value; }
        }
        /// <summary>
        /// 页签头部分 标题前部分
        /// </summary>
        ITemplate headerTemplate = null;
        /// <summary>
        /// 页签头部分 标题前部分
        /// </summary>
        [
        TemplateContainer(typeof(TabsHeaderTemplatecontainer)),
        System.ComponentModel.Browsable(false),
        PersistenceMode(PersistenceMode.InnerProperty),
        ]
        public ITemplate HeaderTemplate
        {
            get { return headerTemplate; }
            set { headerTemplate = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Registration with PageManager happens on every load, before base OnLoad raises the
            // Load event.
            PageManager.Register(this);
            base.OnLoad(e);
        }
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // The outer div produced by TagKey gets class tabs.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs");
        }

        TabsHeaderTemplatecontainer tabsHeaderContainer = null;

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }
        protected override void OnPreRender(EventArgs e)
        {
            // The onclick handlers written in RenderContents call doTab, so this script resource
            // has to be on the page. The resource name must match the full name of the embedded
            // resource.
            this.Page.ClientScript.RegisterClientScriptResource(typeof(Water.Web.Controls.TabControl), "Water.Resources.Default.JS.TabControl.TabControl.js");
            PageManager.RegisterPageStyleSheet(this, "TabControl_CSS", "CSS/TabControl.css");
            base.OnPreRender(e);
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The null check keeps the template from being instantiated again if
            // CreateChildControls runs more than once. The container is not added to Controls
            // here; RenderTitleBar does that.
            if (this.HeaderTemplate != null
                && tabsHeaderContainer == null)
            {
                tabsHeaderContainer = new TabsHeaderTemplatecontainer();
                HeaderTemplate.InstantiateIn(tabsHeaderContainer);
            }
        }
        /// <summary>
        /// 渲染页面HTML
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            ArrayList tabsContainList = new ArrayList();   //用于保存Contain类型的TAB选项卡的索引
            // HtmlTextWriter holds AddAttribute calls until the next RenderBeginTag, so in this
            // method each attribute is queued just before the tag it belongs to. Moving a call
            // past a RenderBeginTag moves the attribute onto the following element.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_header");

            if (System.Web.UI.WebControls.TextAlign.Left == this.TabsAlign)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_header_l");
            else if (System.Web.UI.WebControls.TextAlign.Right == this.TabsAlign)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_header_r");

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Each tab becomes three spans: a left cap, a middle and a right cap. The middle span
            // holds a one-row table with an optional image cell, the link cell, an optional
            // open-in-new-window cell and an optional refresh cell. Ids carry the index; for
            // example, ClientID Tabs1 and i = 2 give Tabs1_tab_l_2, Tabs1_tab_m_2,
            // Tabs1_tab_table_2, Tabs1_a2 and Tabs1_tab_r_2.
            for (int i = 0; i < this.Tabs.Count; i++)
            {
                TabPage oTab = this.Tabs[i];
                // Index is reassigned from the current position on each render, so it matches the
                // ids written here.
                oTab.Index = i;
                // A selected tab changes the class prefix, giving for example tab_s_m instead of
                // tab_m, tab_s_r instead of tab_r.
                string areaName = (oTab.Selected == true) ? "tab_s_" : "tab_";
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_tab_l_" + i);
                // Only the first tab's left cap gets the l0 suffix; every later tab uses l.
                if (i == 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, areaName + "l0");
                else
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, areaName + "l");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_tab_m_" + i);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, areaName + "m");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);

                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_tab_table_" + i);
                writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_table");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (!string.IsNullOrEmpty(oTab.TitleImageUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_title_img");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl(oTab.TitleImageUrl));
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                // These attributes are queued after the td's RenderBeginTag, so they land on the
                // anchor, not on the cell.
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_a");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_a" + i);
                if (!string.IsNullOrEmpty(oTab.NavigateUrl))
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, oTab.NavigateUrl);

                // The third doTab argument is the mode: 0 for Contain, 1 for Ajax, 2 for Iframe,
                // and return false keeps the href from navigating. For any other NavigateType no
                // onclick is written, and a set href navigates normally.
                if (TabNavigateType.Contain == oTab.NavigateType)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "doTab(" + i + ",'" + this.ClientID + "',0);return false;");
                    tabsContainList.Add(i);
                }
                else if (TabNavigateType.Ajax == oTab.NavigateType)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "doTab(" + i + ",'" + this.ClientID + "',1);return false;");
                }
                else if (TabNavigateType.Iframe == oTab.NavigateType)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "doTab(" + i + ",'" + this.ClientID + "',2);return false;");
                }

                writer.RenderBeginTag(HtmlTextWriterTag.A);
                // The title is HTML-encoded, and a null title renders an empty link.
                writer.WriteEncodedText(oTab.Title ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderEndTag();

                // The open-in-new-window icon needs both a NavigateUrl and AllowTargetInBlank. Its
                // link is the plain URL with target _blank.
                if (!string.IsNullOrEmpty(oTab.NavigateUrl) && oTab.AllowTargetInBlank)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_blank_img");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, oTab.NavigateUrl);
                    writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Resources/Default/Images/TabControl/open.gif"));
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, MessageResource.OpenTargetInBlank);
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                // Every tab with a NavigateUrl gets a refresh icon. For Ajax and Iframe tabs its
                // onclick calls doTab with a fourth argument, true; other types get no onclick.
                if (!string.IsNullOrEmpty(oTab.NavigateUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_refresh_img");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);

                    if (TabNavigateType.Ajax == oTab.NavigateType)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "doTab(" + i + ",'" + this.ClientID + "',1,true);return false;");
                    }
                    else if (TabNavigateType.Iframe == oTab.NavigateType)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "doTab(" + i + ",'" + this.ClientID + "',2,true);return false;");
                    }
                    writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl("~/Resources/Default/Images/refresh.gif"));
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, MessageResource.Refresh);
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                // Closes the tr, the table and the middle span, in that order.
                writer.RenderEndTag();
                writer.RenderEndTag();
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_tab_r_" + i);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, areaName + "r");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();
            }

            // Closes the header div; the title bar goes into a separate tabs_header_line div.
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_header_line");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderTitleBar(writer);

            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_contain");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);


            // Each tab page is added to this control's Controls and rendered in collection order
            // inside tabs_contain, so all page content follows all the tab headers.
            foreach (TabPage tabPage in this.Tabs)
            {
                this.Controls.Add(tabPage);
                tabPage.RenderControl(writer);
            }

            writer.RenderEndTag();
        }
        private void RenderTitleBar(HtmlTextWriter writer)
        {
            // Nothing is written, not even the header template, unless TitleImageUrl or TitleText
            // is non-empty.
            if (!string.IsNullOrEmpty(TitleImageUrl) || !string.IsNullOrEmpty(TitleText))
            {
                if (!string.IsNullOrEmpty(TitleImageUrl))
                {
                    // Title items sit on the side opposite the tabs: left-aligned tabs give
                    // tabs_title_r, and right-aligned tabs give tabs_title_l.
                    if (TextAlign.Left == this.TabsAlign)
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_title_r tabs_title_img");
                    else if (TextAlign.Right == this.TabsAlign)
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_title_l tabs_title_img");

                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ResolveClientUrl(TitleImageUrl));
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                // The text span follows the image span and uses the same side rule.
                if (!string.IsNullOrEmpty(TitleText))
                {
                    if (TextAlign.Left == this.TabsAlign)
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_title_r tabs_title");
                    else if (TextAlign.Right == this.TabsAlign)
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_title_l tabs_title");

                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.Write(TitleText);
                    writer.RenderEndTag();
                }

                // The container exists only when CreateChildControls found a HeaderTemplate. It is
                // parented here, before rendering, because its AddAttributesToRender casts Parent
                // to TabControl to build its id and class.
                if (tabsHeaderContainer != null)
                {
                    this.Controls.Add(tabsHeaderContainer);
                    tabsHeaderContainer.RenderControl(writer);
                }
            }
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            // Each call appends one TabPage per item after any tabs already in Tabs, whether
            // declared in markup or bound earlier. A null data source adds nothing.
            base.PerformDataBinding(data);
            if (data != null)
            {
                TabPage subTab;
                foreach (object o in data)
                {
                    subTab = new TabPage();

                    // Each mapped property is read from the item by name as a string.
                    if (!string.IsNullOrEmpty(this.TitleField))
                        subTab.Title = DataBinder.GetPropertyValue(o, this.TitleField, null);

                    if (!string.IsNullOrEmpty(this.TitleImageUrlField))
                        subTab.TitleImageUrl = DataBinder.GetPropertyValue(o, this.TitleImageUrlField, null);

                    if (!string.IsNullOrEmpty(this.NavigateUrlField))
                        subTab.NavigateUrl = DataBinder.GetPropertyValue(o, this.NavigateUrlField, null);

                    // Only the exact string "1" selects the tab; values such as "true" or "0"
                    // leave Selected false. When SelectedField is empty, Selected keeps the
                    // TabPage default.
                    if (!string.IsNullOrEmpty(this.selectedField))
                    {
                        bool isSelected = false;
                        string selected = DataBinder.GetPropertyValue(o, this.selectedField, null);
                        if (selected == "1")
                            isSelected = true;

                        subTab.Selected = isSelected;
                    }

                    if (!string.IsNullOrEmpty(this.AllowTargetInBlankField))
                    {
                        bool allowTargetInBlank = false;
                        string allow = DataBinder.GetPropertyValue(o, this.AllowTargetInBlankField, null);
                        if (allow == "1")
                            allowTargetInBlank = true;

                        subTab.AllowTargetInBlank = allowTargetInBlank;
                    }

                    if (!string.IsNullOrEmpty(this.NavigateTypeField))
                    {
                        string navigateType = DataBinder.GetPropertyValue(o, this.NavigateTypeField, null);
                        // The binding codes differ from doTab's mode numbers. "1" gives Iframe,
                        // which renders as doTab(i, id, 2), and "2" gives Ajax, which renders as
                        // mode 1. Any other value, including null or empty, falls back to Iframe.
                        switch (navigateType)
                        {
                            case "0": subTab.NavigateType = TabNavigateType.Contain;
                                break;
                            case "1": subTab.NavigateType = TabNavigateType.Iframe;
                                break;
                            case "2": subTab.NavigateType = TabNavigateType.Ajax;
                                break;
                            default: subTab.NavigateType = TabNavigateType.Iframe;
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.HeightField))
                    {
                        string tabHeight = DataBinder.GetPropertyValue(o, this.HeightField, null);
                        // An empty value leaves Height unset. Otherwise int.Parse needs a whole
                        // number: "300" gives a 300-pixel height, and "300px" throws
                        // FormatException.
                        if (!string.IsNullOrEmpty(tabHeight))
                        {
                            int tabContainHeight = int.Parse(tabHeight);
                            subTab.Height = Unit.Pixel(tabContainHeight);
                        }
                    }
                    this.Tabs.Add(subTab);
                }
            }
        }
    }

    /// <summary>
    /// PicTABS表头模板容器控件
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class TabsHeaderTemplatecontainer : WebControl, INamingContainer
    {
        /// <summary>
        /// The header template content is wrapped in a div.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The cast throws if the parent is another control type. With no parent, the id and
            // class are skipped.
            TabControl tabControl = (TabControl)this.Parent;
            if (null != tabControl)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Id, tabControl.ClientID + "_header_t");

                // Any alignment other than Right gets the left class, tabs_header_t_l.
                if (tabControl.TabsAlign == TextAlign.Right)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_header_t_r");
                else
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabs_header_t_l");
            }
            // The base attributes are added after the id and class.
            base.AddAttributesToRender(writer);
        }
    }
}
