/*
 * Renders TabControl pages and checks the tab headers, the onclick calls to the doTab script and
 * the content panes. It covers both tabs added by hand and tabs bound from DataTable rows. It also
 * checks the Excel QueryTable script writer and the column-letter helpers of Util.
 */
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Water.Web.Controls;
using Water.Web.Controls.Office.Excel;
using Water.Web.Controls.Office.Excel.Util;
using Xunit;
using ExcelUtil = Water.Web.Controls.Office.Excel.Util.Util;

namespace Water.Tests
{
    public class TabControlTests
    {
        /// <summary>
        /// The control joins the form before build runs, so tab pages added or bound in build
        /// belong to a control already in the page.
        /// </summary>
        private static string RenderTabs(System.Action<TabControl> build)
        {
            return WebRequest.RenderPage((page, form) =>
            {
                TabControl tabs = new TabControl { ID = "Tabs" };
                form.Controls.Add(tabs);
                build(tabs);
            });
        }

        [Fact]
        public void TabControlDrawsHeadersAndPanesForTheScript()
        {
            string html = RenderTabs(tabs =>
            {
                TabPage contain = new TabPage { Title = "Home" };
                contain.Controls.Add(new Literal { Text = "home text" });
                tabs.Tabs.Add(contain);
                tabs.Tabs.Add(new TabPage { Title = "News", NavigateType = TabNavigateType.Ajax, NavigateUrl = "news.aspx", Selected = true });
                tabs.Tabs.Add(new TabPage { Title = "Mail", NavigateType = TabNavigateType.Iframe, NavigateUrl = "mail.aspx", AllowTargetInBlank = true });
            });

            // The first tab's left cap has its own class tab_l0; the selected tab's cells use the
            // tab_s_ classes instead of tab_.
            Assert.Matches("(?s)id=\"Tabs_tab_l_0\" class=\"tab_l0\".*id=\"Tabs_tab_m_0\" class=\"tab_m\"", html);
            Assert.Matches("(?s)id=\"Tabs_tab_m_1\" class=\"tab_s_m\".*id=\"Tabs_tab_r_1\" class=\"tab_s_r\"", html);
            // doTab gets the tab index, the control ID and a navigation code: 0 for the contained
            // tab, 1 for Ajax and 2 for Iframe; the Iframe tab, which also allows a blank target,
            // gets a fourth argument true.
            Assert.Contains("id=\"Tabs_a0\" onclick=\"doTab(0,&#39;Tabs&#39;,0);return false;\"", html);
            Assert.Contains("href=\"news.aspx\" onclick=\"doTab(1,&#39;Tabs&#39;,1);return false;\"", html);
            Assert.Contains("onclick=\"doTab(2,&#39;Tabs&#39;,2,true);return false;\"", html);
            // AllowTargetInBlank adds a link that opens the page in a new window.
            Assert.Contains("target=\"_blank\"><img src=\"Resources/Default/Images/TabControl/open.gif\"", html);
            // Unselected panes are hidden with display:none; the contained tab's pane holds its
            // child controls.
            Assert.Matches("<div class=\"tabs_contain\">\\s*<div id=\"Tabs_tab_c_0\" style=\"display:none;\">\\s*home text\\s*</div>", html);
            // The selected Ajax pane is drawn visible and empty.
            Assert.Matches("<div id=\"Tabs_tab_c_1\">\\s*</div>", html);
            Assert.Matches("<div id=\"Tabs_tab_c_2\" style=\"display:none;\">\\s*<iframe frameborder=\"0\"", html);
            // The iframe is drawn without mail.aspx as its src.
            Assert.DoesNotContain("src=\"mail.aspx\"", html);
            Assert.Contains("Resources/Default/CSS/TabControl.css", html);
            Assert.Equal(2, Regex.Matches(html, "WebResource.axd").Count);
        }

        [Fact]
        public void BoundTabsTakeTheirSettingsFromTheRows()
        {
            DataTable rows = new DataTable();
            foreach (string name in new[] { "TITLE", "SELECTED", "URL", "TYPE", "HEIGHT" })
                rows.Columns.Add(name, typeof(string));
            // Each row gives a title, a selected flag, a URL, a type code and a height, read
            // through the field names set below.
            rows.Rows.Add("One", "true", "one.aspx", "0", "");
            rows.Rows.Add("Two", "1", "two.aspx", "2", "200");
            rows.Rows.Add("Three", "0", "three.aspx", "1", null);
            rows.Rows.Add("Four", null, "four.aspx", "x", null);

            string html = RenderTabs(tabs =>
            {
                tabs.TitleField = "TITLE";
                tabs.SelectedField = "SELECTED";
                tabs.NavigateUrlField = "URL";
                tabs.NavigateTypeField = "TYPE";
                tabs.HeightField = "HEIGHT";
                tabs.DataSource = rows;
                tabs.DataBind();
            });

            // Row One's "true" renders unselected, while row Two's "1" renders selected.
            Assert.Contains("class=\"tab_m\"><table id=\"Tabs_tab_table_0\"", html);
            Assert.Contains("class=\"tab_s_m\"><table id=\"Tabs_tab_table_1\"", html);
            // TYPE values 0, 2, 1 and x give the codes 0, 1, 2 and 2, so Two becomes an Ajax tab
            // and Three an Iframe tab, and the unparseable x gets the same code as Three.
            Assert.Matches("(?s)doTab\\(0,&#39;Tabs&#39;,0\\).*>One</a>.*doTab\\(1,&#39;Tabs&#39;,1\\).*>Two</a>.*doTab\\(2,&#39;Tabs&#39;,2\\).*>Three</a>.*doTab\\(3,&#39;Tabs&#39;,2\\).*>Four</a>", html);
            // A height of 200 becomes height:200px on the pane; empty or null heights add none.
            Assert.Matches("<div id=\"Tabs_tab_c_1\" style=\"height:200px;\">", html);
            Assert.Contains("<div id=\"Tabs_tab_c_2\" style=\"display:none;\">", html);
        }

        [Fact]
        public void QueryTableWritesTheScriptForASheet()
        {
            // Row 3 and Col 2 place the table at B3, and the index 2 passed to QueryTable names
            // the script variables qt2 and count2.
            Sheet sheet = new Sheet { Row = 3, Col = 2, TableFooterStyle = "Total", TableType = TableType.PivotTable, IsChart = true };
            sheet.Columns.Add(new Column { HeaderText = "Name", Orientation = 1, SubTotals = false });
            sheet.Columns.Add(new Column { HeaderText = "Salary", SummaryFunction = SummaryType.Sum, Format = "0.00", Style = "Currency" });
            QueryTable table = new QueryTable(2, sheet);

            // The TEXT; prefix imports data.aspx as a text file, and the column-type string
            // becomes the Array.
            Assert.Contains("Set qt2= Excel.ActiveSheet.QueryTables.Add(\"TEXT;data.aspx\",Excel.ActiveSheet.Range(\"B3\"))", table.CreateQueryTable("data.aspx", "2,1"));
            Assert.Contains(".TextFileColumnDataTypes = Array(2,1)", table.CreateQueryTable("data.aspx", "2,1"));
            string columns = table.CreateColumns(sheet.Columns);
            // Salary is the second column, C; with the header on row 3 its data fills C4 to
            // C(count2+2) and the SUM sits in the row below, while Name has no summary, so column
            // B gets no total.
            Assert.Contains(".Range(\"C\" & count2+3).Formula=\"=SUM(C4:C\" & count2+2 & \")\"", columns);
            Assert.Contains(".Range(\"C4:C\" & count2+2).NumberFormatLocal=\"0.00\"", columns);
            Assert.Contains(".Range(\"C4:C\" & count2+2).Style=\"Currency\"", columns);
            Assert.DoesNotContain("\"B\" & count2+3", columns);
            // The argument does not appear in the output.
            Assert.Equal("qt2.ResultRange.Rows(count2+1).Style=\"Total\"\n", table.CreateTableFooterStyle("ignored"));
            string pivot = table.CreatePivotTable(sheet.Columns);
            // The pivot source runs from B3 to column C at row count2+3-1, the last imported row.
            Assert.Contains("PivotCaches.Create(1, \"B3:C\" & count2+3-1)", pivot);
            Assert.Contains("pvtTable.PivotFields(\"Name\").Orientation=1\n    pvtTable.PivotFields(\"Name\").Subtotals=Array(False", pivot);
            Assert.Contains("Excel.ActiveWorkbook.Charts.add", pivot);
            // Without a header row the pivot source still ends at the last imported row.
            sheet.CreateTableHeader = false;
            Assert.Contains("PivotCaches.Create(1, \"B3:C\" & count2+3-1)", table.CreatePivotTable(sheet.Columns));
        }

        [Fact]
        public void ColumnNamesRunFromZToAA()
        {
            // Letters count in base 26 with no zero digit: 26 is Z, 27 is AA, 52 AZ, 702 ZZ and
            // 703 AAA.
            Assert.Equal(new[] { "A", "Z", "AA", "AZ", "BA", "ZZ", "AAA" },
                new[] { 1, 26, 27, 52, 53, 702, 703 }.Select(ExcelUtil.GetColumnCharacterName));
            // The row comes first and the column second: column 28 is AB (1 × 26 + 2), giving
            // AB12.
            Assert.Equal("AB12", ExcelUtil.GetCellCharacterName(12, 28));
        }
    }
}
