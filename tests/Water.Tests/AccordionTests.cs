/*
 * Renders an Accordion bound to an ObjectHierarchicalDataSource over the MenuEntryDAL test data
 * and checks the markup against expected fragments. RenderMenu builds the shared source and
 * accordion, lets each test change them, and collapses whitespace between tags. The tests cover
 * nesting under RootParentID, leaf formatting and encoding, node paths, RootParameters and the
 * child query when IsLeafField is unset.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Water.Web.Controls;
using Xunit;

namespace Water.Tests
{
    /// <summary>
    /// Belongs to the Database collection, so xUnit does not run these tests in parallel with
    /// others in that collection.
    /// </summary>
    [Collection("Database")]
    public class AccordionTests
    {
        private static string RenderMenu(System.Action<ObjectHierarchicalDataSource> source, System.Action<Accordion> accordion = null)
        {
            string html = WebRequest.RenderPage((page, form) =>
            {
                ObjectHierarchicalDataSource menu = new ObjectHierarchicalDataSource
                {
                    ID = "MenuSource", TypeName = "Water.Tests.MenuEntryDAL", SelectMethod = "FindToDataSet",
                    DataIDField = "Id", DataParentIDField = "ParentId", IsLeafField = "IsLeaf"
                };
                // Site is parameter index 0, which a test may overwrite, as the "c" case below
                // does.
                menu.SelectParameters.Add(new Parameter("Site", System.TypeCode.String, "a"));
                source(menu);
                form.Controls.Add(menu);
                Accordion menuAccordion = new Accordion
                {
                    ID = "Menu", DataSourceID = "MenuSource", TextField = "Name", ValueField = "Id",
                    TextFormatString = "[{0}]", LeafTextFormatString = "{0} #{3}", LeafNavigateUrlFormatString = "page.aspx?id={3}"
                };
                if (accordion != null)
                    accordion(menuAccordion);
                form.Controls.Add(menuAccordion);
            });
            // Removing whitespace between tags lets the expected strings be written without the
            // renderer's indentation.
            return Regex.Replace(html, ">\\s+<", "><");
        }

        private static string Accordion(string items)
        {
            return "<div class=\"accordion\" id=\"Menu\">" + items + "</div>";
        }

        private static string Header(string text)
        {
            return "<div class=\"accordion-item\"><div class=\"accordion-header\"><img src=\"Resources/Default/Images/Arrow/arrow_right_b.png\"  />" + text + "</div>";
        }

        private static string Leaf(int id, string name)
        {
            // For example, Leaf(2, "News") yields a link to page.aspx?id=2 with text " News #2",
            // the format "{0} #{3}" filled with name and id.
            return "<div class=\"accordion-menu-item\"><img src=\"Resources/Default/Images/Accordion/defaultarrow.png\"  /><a href=\"page.aspx?id=" + id + "\" target=\"_blank\"  > " + name + " #" + id + "</a></div>";
        }

        [Fact]
        public void AccordionNestsTheMenuUnderItsTopLevel()
        {
            string html = RenderMenu(menu => menu.RootParentID = "0");

            // Home holds leaves 2 and 3; Shop holds leaf 5 and Orders, which uses the non-leaf
            // format "[Orders]" instead of a link.
            Assert.Contains(Accordion(Header("[Home]") + "<div class=\"accordion-content\" >" + Leaf(2, "News") + Leaf(3, "Mail") + "</div></div>"
                + Header("[Shop]") + "<div class=\"accordion-content\" >" + Leaf(5, "Cart") + "[Orders]</div></div>"), html);
            Assert.Contains("jQuery(\"#Menu\").accordion();", html);
            Assert.Contains("Resources/Default/CSS/Accordion.css", html);
            Assert.Equal(2, Regex.Matches(html, "WebResource.axd").Count);
        }

        [Fact]
        public void LeafFormatsApplyAloneAndTheTextIsEncoded()
        {
            string html = RenderMenu(menu => { menu.RootParentID = "0"; menu.SelectParameters[0].DefaultValue = "c"; }, accordion => accordion.TextFormatString = null);

            // Site c gives one top-level leaf, id 9, shown as a link in its header, with & and
            // angle brackets in the name encoded.
            Assert.Contains(Accordion(Header("<a href=\"page.aspx?id=9\" target=\"_blank\"  > Tea &amp; &lt;Cake&gt; #9</a>") + "</div>"), html);
        }

        [Fact]
        public void AChildsPathAndParentFollowItsOwnNode()
        {
            IHierarchicalDataSource menu = new ObjectHierarchicalDataSource
            {
                TypeName = "Water.Tests.MenuEntryDAL", SelectMethod = "FindToDataSet",
                DataIDField = "Id", DataParentIDField = "ParentId", IsLeafField = "IsLeaf", RootParentID = "0"
            };
            IHierarchicalEnumerable top = menu.GetHierarchicalView("").Select();
            // First() picks Home (id 1) at the top and News (id 2) under it, hence paths /1 and
            // /1/2.
            IHierarchyData home = top.GetHierarchyData(top.Cast<object>().First());
            IHierarchicalEnumerable children = home.GetChildren();
            IHierarchyData news = children.GetHierarchyData(children.Cast<object>().First());

            Assert.Equal("/1/2", news.Path);
            Assert.Equal("/1", news.GetParent().Path);
        }

        [Fact]
        public void RootParentIDIsARowsIdBeforeItIsAParentId()
        {
            // RootParentID 4 matches row 4, Shop, so Shop itself forms the top level.
            string html = RenderMenu(menu => menu.RootParentID = "4");

            Assert.Contains(Accordion(Header("[Shop]") + "<div class=\"accordion-content\" >" + Leaf(5, "Cart") + "[Orders]</div></div>"), html);
        }

        [Fact]
        public void RootParametersChooseTheTopLevel()
        {
            // ParentId = 1 selects rows 2 and 3 as the top level, each rendered as a leaf link in
            // a header.
            string html = RenderMenu(menu => menu.RootParameters.Add(new Parameter("ParentId", System.TypeCode.Int32, "1")));

            Assert.Contains(Accordion(Header("<a href=\"page.aspx?id=2\" target=\"_blank\"  > News #2</a>") + "</div>"
                + Header("<a href=\"page.aspx?id=3\" target=\"_blank\"  > Mail #3</a>") + "</div>"), html);
        }

        [Fact]
        public void WithoutIsLeafFieldTheChildQueryDecidesHasChildren()
        {
            string html = RenderMenu(menu => { menu.RootParentID = "4"; menu.IsLeafField = null; });

            // Without IsLeafField, Orders (id 8) renders as a leaf because its child query finds
            // no children.
            Assert.Contains(Leaf(5, "Cart") + Leaf(8, "Orders") + "</div></div></div>", html);
        }
    }
}
