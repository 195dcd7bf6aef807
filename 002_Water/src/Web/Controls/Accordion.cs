/*
 * Renders a hierarchy of TreeNode objects as nested div markup that a jQuery accordion plugin
 * turns into collapsible sections. Nodes come either from the declarative Nodes collection under
 * an internal root, or from a hierarchical data source. In the data-source case,
 * PerformDataBinding walks the data, copies named fields into new TreeNodes, and can reshape their
 * text and URLs with format strings. OnLoad registers the plugin script and stylesheet, and
 * RenderNode emits header, content and menu-item blocks. OnPreRender serialises the behavior
 * options gathered in a Hashtable into a startup call on this control's client element.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Design;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Globalization;
using System.IO;

namespace Water.Web.Controls
{
    [ToolboxData("<{0}:Accordion runat=server></{0}:Accordion>")]
    public class Accordion : HierarchicalDataBoundControl
    {
        #region region Properties
        /// <summary>
        /// Fallback images used by RenderNode when a node has no ImageUrl: the first for leaf menu
        /// items, the second for section headers.
        /// </summary>
        private string defaultNavigateImageUrl = Path.ResourcePath + "Images/Accordion/defaultarrow.png";
        private string defaultTilteImageUrl = Path.ResourcePath + "Images/Arrow/arrow_right_b.png";
        /// <summary>
        /// Link target used when a node has no Target of its own; it is held in a field, not in
        /// ViewState.
        /// </summary>
        private string defaultTarget = "_blank";
        [GlobalizeDescription("Accordion_Target")]
        [DefaultValue(false)]
        [System.ComponentModel.Category("Behavior")]
        public string Target
        {
            get
            {
                return defaultTarget;
            }
            set
            {
                defaultTarget = value;
            }
        }

        /// <summary>
        /// Like the other string properties below, it is kept in ViewState and reads as an empty
        /// string when unset, which lets DataBindRecursive test emptiness and Length without null
        /// checks. Placeholders {0} to {5} are filled from the values array built there.
        /// </summary>
        [DefaultValue("")]
        [Category("Data")]
        [Localizable(true)]
        [GlobalizeDescription("Accordion_TextFormatString")]
        public string TextFormatString
        {
            get
            {
                var viewStateValue = (string)ViewState["TextFormatString"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["TextFormatString"] = value;
            }
        }

        [DefaultValue("")]
        [Category("Data")]
        [Localizable(true)]
        [GlobalizeDescription("Accordion_NavigateUrlFormatString")]
        public string NavigateUrlFormatString
        {
            get
            {
                var viewStateValue = (string)ViewState["NavigateUrlFormatString"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["NavigateUrlFormatString"] = value;
            }
        }

        [DefaultValue("")]
        [Category("Data")]
        [Localizable(true)]
        [GlobalizeDescription("Accordion_LeafTextFormatString")]
        public string LeafTextFormatString
        {
            get
            {
                var viewStateValue = (string)ViewState["LeafTextFormatString"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["LeafTextFormatString"] = value;
            }
        }

        [DefaultValue("")]
        [Category("Data")]
        [Localizable(true)]
        [GlobalizeDescription("Accordion_LeafNavigateUrlFormatString")]
        public string LeafNavigateUrlFormatString
        {
            get
            {
                var viewStateValue = (string)ViewState["LeafNavigateUrlFormatString"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["LeafNavigateUrlFormatString"] = value;
            }
        }

        /// <summary>
        /// The *Field properties name properties on each data item; DataBindRecursive looks them up
        /// case-insensitively and copies any non-null value into the matching TreeNode member.
        /// </summary>
        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("ImageToolTipField")]
        public string ImageToolTipField
        {
            get
            {
                var viewStateValue = (string)ViewState["ImageToolTipField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["ImageToolTipField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("ImageUrlField")]
        public string ImageUrlField
        {
            get
            {
                var viewStateValue = (string)ViewState["ImageUrlField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["ImageUrlField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("NavigateUrlField")]
        public string NavigateUrlField
        {
            get
            {
                var viewStateValue = (string)ViewState["NavigateUrlField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["NavigateUrlField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("TargetField")]
        public string TargetField
        {
            get
            {
                var viewStateValue = (string)ViewState["TargetField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["TargetField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("TextField")]
        public string TextField
        {
            get
            {
                var viewStateValue = (string)ViewState["TextField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["TextField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter")]
        [Category("Data")]
        [GlobalizeDescription("ToolTipField")]
        public string ToolTipField
        {
            get
            {
                var viewStateValue = (string)ViewState["ToolTipField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["ToolTipField"] = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter("System.Web.UI.Design.WebControls.TreeNodeCollectionEditor")]
        [Category("Data")]
        [GlobalizeDescription("ValueField")]
        public string ValueField
        {
            get
            {
                var viewStateValue = (string)ViewState["ValueField"];
                if (viewStateValue == null)
                {
                    return String.Empty;
                }
                return viewStateValue;
            }
            set
            {
                ViewState["ValueField"] = value;
            }
        }

        /// <summary>
        /// Set once a bind has run with DataSourceID or DataSource present; a later bind with
        /// neither source then clears Nodes instead of rebinding.
        /// </summary>
        private bool dataBound;
        /// <summary>
        /// Null until the site map's current node has been looked up; an empty string records that
        /// the provider had no current node, so the lookup happens once per instance.
        /// </summary>
        private string currentSiteMapNodeDataPath;
        private TreeNode rootNode;

        /// <summary>
        /// Created on first access with empty text; only its children are rendered, and they serve
        /// both as the Nodes collection and as the parents of data-bound items.
        /// </summary>
        internal TreeNode RootNode
        {
            get
            {
                if(rootNode == null)
                    rootNode = new TreeNode(String.Empty);
                return rootNode;
            }
        }

        [GlobalizeDescription("Accordion_Nodes")]
        [MergableProperty(false)]
        [Editor("Water.Web.Controls.Design.AccordionNodeCollectionEditor", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue((String)null)]
        public TreeNodeCollection Nodes
        {
            get
            {
                return RootNode.ChildNodes;
            }
        }
        #endregion

        #region Properties's default value
        /// <summary>
        /// Holds only the behavior options that have been assigned through their setters, keyed by
        /// the option name the client plugin receives; options never assigned are left out of the
        /// startup script.
        /// </summary>
        private Hashtable ht = new Hashtable();

        private bool expandAll = false;
        [GlobalizeDescription("Accordion_ExpandAll")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ExpandAll
        {
            get { return expandAll; }
            set
            {
                expandAll = value;
                JSON.JSONSettingUtil.SetHashtable(ht, "expandall", value);
            }
        }

        private string eventName = "click";
        [GlobalizeDescription("Accordion_Event")]
        [Category("Behavior")]
        [DefaultValue("click")]
        public string Event
        {
            get { return eventName; }
            set
            {
                eventName = value;
                // The value is wrapped in single quotes so it is emitted as a script string
                // literal, e.g. "mouseover" becomes 'mouseover'; the boolean and integer options
                // are stored unquoted.
                JSON.JSONSettingUtil.SetHashtable(ht, "event", "'" + value + "'");
            }
        }

        private bool displayOnlyOne = false;
        [DefaultValue(false)]
        [Category("Behavior")]
        [GlobalizeDescription("Accordion_DisplayOnlyOne")]
        public bool DisplayOnlyOne
        {
            get { return displayOnlyOne; }
            set
            {
                displayOnlyOne = value;
                JSON.JSONSettingUtil.SetHashtable(ht, "displayonlyone", value);
            }
        }

        private int active = -1;
        [Category("Behavior")]
        [DefaultValue(-1)]
        [GlobalizeDescription("Accordion_Active")]
        public int Active
        {
            get { return active; }
            set
            {
                active = value;
                JSON.JSONSettingUtil.SetHashtable(ht, "active", value);
            }
        }
        #endregion

        #region Register CSS and JS
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PageManager.Register(this);
            //region Register JS
            Page.ClientScript.RegisterClientScriptResource(typeof(Accordion), "Water.Resources.Default.JS.Accordion.jquery.accordion.js");
            //end region

            //region Register css           
            PageManager.RegisterPageStyleSheet(this, "Accordion_CSS", "CSS/Accordion.css");
            //end region

        }
        #endregion

        #region Html render
        /// <summary>
        /// Together with AddAttributesToRender, this makes the outer element a div with class
        /// "accordion", and all item markup is written inside it.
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
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "accordion");
            base.AddAttributesToRender(writer);
        }
        #endregion

        #region Data bind
        /// <summary>
        /// Outside design mode, nodes are cleared if an earlier bind used a source and now neither
        /// DataSourceID nor DataSource is set; otherwise the root is rebound. dataBound is raised
        /// only when a source is present, so binding declarative nodes alone never triggers the
        /// clearing branch.
        /// </summary>
        protected override void PerformDataBinding()
        {
            base.PerformDataBinding();

            if (!DesignMode && dataBound && String.IsNullOrEmpty(DataSourceID) && DataSource == null)
            {
                Nodes.Clear();
            }
            else
            {
                // With no source, DataBindNode leaves the existing nodes untouched, so
                // markup-declared Nodes survive.
                DataBindNode(RootNode);
                if (!String.IsNullOrEmpty(DataSourceID) || (DataSource != null))
                {
                    dataBound = true;
                }
            }
        }

        /// <summary>
        /// Only the root is bound here; the whole tree is then built by DataBindRecursive from the
        /// enumerable selected for the root's DataPath.
        /// </summary>
        private void DataBindNode(TreeNode node)
        {
            HierarchicalDataSourceView view = GetData(node.DataPath);

            if (IsBoundUsingDataSourceID || (DataSource != null))
            {
                IHierarchicalEnumerable enumerable = view.Select();
                // The root's children are cleared first, so each bind replaces the tree rather
                // than appending to it.
                node.ChildNodes.Clear();

                if (enumerable != null)
                {
                    if (IsBoundUsingDataSourceID)
                    {
                        // The site map's current node is read only when the bound source is a
                        // SiteMapDataSource and it has not been read before.
                        var dataSourceControl = GetDataSource() as SiteMapDataSource;
                        if (dataSourceControl != null && currentSiteMapNodeDataPath == null)
                        {
                            IHierarchyData currentNode = dataSourceControl.Provider.CurrentNode;

                            if (currentNode != null)
                            {
                                currentSiteMapNodeDataPath = currentNode.Path;
                            }
                            else
                            {
                                currentSiteMapNodeDataPath = String.Empty;
                            }
                        }
                    }
                    DataBindRecursive(node, enumerable);
                }
            }
        }

        /// <summary>
        /// Works depth-first: each item with hierarchy data becomes a child TreeNode, is filled
        /// from the *Field properties and format strings, and has its own children bound beneath it
        /// before the next sibling. Items whose GetHierarchyData returns null are skipped together
        /// with their descendants.
        /// </summary>
        private void DataBindRecursive(TreeNode node, IHierarchicalEnumerable enumerable)
        {
            foreach (object item in enumerable)
            {
                IHierarchyData hierarchyData = enumerable.GetHierarchyData(item);

                if (null != hierarchyData)
                {
                    TreeNode childNode = new TreeNode();
                    // Field names are resolved per item through TypeDescriptor, so a missing
                    // property or a null value leaves that TreeNode member at its default.
                    var properties = TypeDescriptor.GetProperties(item);
                    PropertyDescriptor prop;
                    if (TextField.Length > 0 && (prop = properties.Find(TextField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.Text = v.ToString();
                    }

                    if (NavigateUrlField.Length > 0 && (prop = properties.Find(NavigateUrlField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.NavigateUrl = v.ToString();
                    }

                    if (ImageUrlField.Length > 0 && (prop = properties.Find(ImageUrlField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.ImageUrl = v.ToString();
                    }

                    if (TargetField.Length > 0 && (prop = properties.Find(TargetField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.Target = v.ToString();
                    }

                    if (ValueField.Length > 0 && (prop = properties.Find(ValueField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.Value = v.ToString();
                    }

                    if (ImageToolTipField.Length > 0 && (prop = properties.Find(ImageToolTipField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.ImageToolTip = v.ToString();
                    }

                    if (ToolTipField.Length > 0 && (prop = properties.Find(ToolTipField, true)) != null)
                    {
                        object v = prop.GetValue(item);
                        if (null != v)
                            childNode.ToolTip = v.ToString();
                    }

                    // The node is attached to its parent before Depth is read for the format
                    // values below.
                    node.ChildNodes.Add(childNode);
                    if (!String.IsNullOrEmpty(TextFormatString) || !String.IsNullOrEmpty(NavigateUrlFormatString)
                        || !String.IsNullOrEmpty(LeafTextFormatString) || !String.IsNullOrEmpty(LeafNavigateUrlFormatString))
                    {
                        // Format arguments: {0} Text, {1} NavigateUrl, {2} Target, {3} Value, {4}
                        // Depth, {5} "true" for a leaf and "false" otherwise; e.g.
                        // NavigateUrlFormatString "page.aspx?id={3}" with Value "7" gives
                        // "page.aspx?id=7".
                        object[] values = { childNode.Text,
                                            childNode.NavigateUrl,
                                            childNode.Target,
                                            childNode.Value,
                                            childNode.Depth.ToString(),
                                            (!hierarchyData.HasChildren).ToString().ToLower()
                         };

                        if (!String.IsNullOrEmpty(TextFormatString))
                        {
                            childNode.Text = String.Format(CultureInfo.CurrentCulture, TextFormatString, values);
                        }

                        // Leaf formats run after the general ones and so override them for items
                        // without children; values still holds the unformatted text and URL, so a
                        // leaf format does not see the general format's output.
                        if (!String.IsNullOrEmpty(LeafTextFormatString) && !hierarchyData.HasChildren)
                        {
                            childNode.Text = String.Format(CultureInfo.CurrentCulture, LeafTextFormatString, values);
                        }

                        if (!String.IsNullOrEmpty(NavigateUrlFormatString))
                        {
                            childNode.NavigateUrl = String.Format(CultureInfo.CurrentCulture, NavigateUrlFormatString, values);
                        }

                        if (!String.IsNullOrEmpty(LeafNavigateUrlFormatString) && !hierarchyData.HasChildren)
                        {
                            childNode.NavigateUrl = String.Format(CultureInfo.CurrentCulture, LeafNavigateUrlFormatString, values);
                        }
                    }

                    // Recursion happens only when the data reports children and GetChildren
                    // returns a non-null enumerable.
                    if (hierarchyData.HasChildren)
                    {
                        IHierarchicalEnumerable childEnumerable = hierarchyData.GetChildren();
                        if (null != childEnumerable)
                            DataBindRecursive(childNode, childEnumerable);
                    }
                }
            }
        }

        #endregion

        #region Render content

        /// <summary>
        /// In the designer only the control ID is written, in place of the nodes.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);

            if (!DesignMode)
            {
                RenderNodeCollection(writer, Nodes);
            }
            else
                writer.Write(this.ID);
        }

        private void RenderNodeCollection(HtmlTextWriter writer, TreeNodeCollection nodes)
        {
            foreach (TreeNode item in nodes)
            {
                RenderNode(writer, item);
            }
        }

        /// <summary>
        /// Nodes at Depth 1 or with children get an accordion-item with a header, and parents also
        /// open an accordion-content div for their children. Other leaves become a standalone
        /// accordion-menu-item link, or bare encoded text when they have no NavigateUrl.
        /// </summary>
        private void RenderNode(HtmlTextWriter writer, TreeNode node)
        {
            bool hasChildern = node.ChildNodes.Count > 0;
            string imageUrl = null;
            string tiltImageUrl = null;
            // Without a node image, headers use the right-arrow image and menu items the default
            // arrow; a node image replaces both.
            if (String.IsNullOrEmpty(node.ImageUrl))
            {
                imageUrl = defaultNavigateImageUrl;
                tiltImageUrl = defaultTilteImageUrl;
            }
            else
            {
                imageUrl = tiltImageUrl = node.ImageUrl;
            }

            // Attribute values are HTML-attribute-encoded, and text is HTML-encoded, before being
            // concatenated into markup.
            string target = HttpUtility.HtmlAttributeEncode(String.IsNullOrEmpty(node.Target) ? defaultTarget : node.Target);
            string navigateUrl = HttpUtility.HtmlAttributeEncode(node.NavigateUrl);
            string imageToolTip = String.Empty;
            string toolTip = String.Empty;
            // Each tooltip becomes a ready-made title attribute string, empty when unset, so it
            // can be inserted into the tags unconditionally.
            if (!String.IsNullOrEmpty(node.ImageToolTip))
                imageToolTip = @" title=""" + HttpUtility.HtmlAttributeEncode(node.ImageToolTip) + @""" ";
            if (!String.IsNullOrEmpty(node.ToolTip))
                toolTip = @" title=""" + HttpUtility.HtmlAttributeEncode(node.ToolTip) + @""" ";
            if (node.Depth == 1 || hasChildern)
            {
                string htmlText;
                if (String.IsNullOrEmpty(node.NavigateUrl))
                    htmlText = HttpUtility.HtmlEncode(node.Text);
                else
                    htmlText = @"<a href=""" + navigateUrl + @""" target=""" + target + @""" " + toolTip + @" > " + HttpUtility.HtmlEncode(node.Text) + "</a>";


                // Header markup closes the header div but leaves accordion-item open; the closing
                // writes at the end finish it.
                writer.Write(@"<div class=""accordion-item""><div class=""accordion-header""><img src=""" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(tiltImageUrl)) + @""" " + imageToolTip + @" />" + htmlText + @"</div>");
                if (hasChildern)
                    writer.Write(@"<div class=""accordion-content"" >");
            }
            else
            {
                string htmlText;
                // A leaf without NavigateUrl is written as plain text with no wrapper or image.
                if (String.IsNullOrEmpty(node.NavigateUrl))
                    htmlText = HttpUtility.HtmlEncode(node.Text);
                else
                    htmlText = @"<div class=""accordion-menu-item""><img src=""" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(imageUrl)) + @""" " + imageToolTip + @" /><a href=""" + navigateUrl + @""" target=""" + target + @""" " + toolTip + @" > " + HttpUtility.HtmlEncode(node.Text) + "</a></div>";
                writer.Write(htmlText);
            }

            // Children render inside the still-open accordion-content div, recursing through
            // RenderNodeCollection, so the markup nesting follows the node tree.
            if (hasChildern)
                RenderNodeCollection(writer, node.ChildNodes);

            // A parent wrote item, header and content, so "</div></div>" closes content and item;
            // a childless Depth 1 node only has its item open, closed by one "</div>".
            if (node.Depth == 1 || hasChildern)
                if (hasChildern)
                    writer.Write(@"</div></div>");
                else
                    writer.Write(@"</div>");

        }
        #endregion

        #region Register script
        /// <summary>
        /// The startup script is keyed by UniqueID, so each Accordion on a page registers its own
        /// call; the call selects the control's element by ClientID and passes the serialised
        /// options.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            String script = @"jQuery(""#" + this.ClientID + @""").accordion(" + ToKeyValue() + ");";
            Page.ClientScript.RegisterStartupScript(typeof(Accordion), this.UniqueID, script, true);
            base.OnPreRender(e);
        }

        /// <summary>
        /// With no options set the result is empty, giving .accordion() without arguments;
        /// otherwise the pairs are wrapped in braces as an object literal.
        /// </summary>
        private string ToKeyValue()
        {
            string s = JSON.JSONSettingUtil.ToKeyValue(ht);
            if (string.IsNullOrEmpty(s)) return "";
            return "{" + s + "}";
        }
        #endregion


    }
}
