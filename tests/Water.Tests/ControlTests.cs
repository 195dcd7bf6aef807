/*
 * Renders Water web controls into HTML through WebRequest.RenderPage and checks the markup with
 * regular expressions. The checks cover the ListView's header, rows, alternate rows, footer
 * totals, matrix columns and empty state, along with script and style registration by PageManager.
 * Resource-backed attribute texts and gzip output are checked too. PromptFieldTests reuses
 * RenderList and Employees from within the Database collection.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using Water.Web;
using Water.Web.Controls;
using Xunit;
using BoundField = Water.Web.Controls.BoundField;
using ImageField = Water.Web.Controls.ImageField;
using ListView = Water.Web.Controls.ListView;

namespace Water.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Takes name and salary values in pairs, one pair per row; an odd count makes rows[i + 1]
        /// run past the end and throw.
        /// </summary>
        internal static DataTable Employees(params object[] rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("NAME", typeof(string));
            table.Columns.Add("SALARY", typeof(decimal));
            for (int i = 0; i < rows.Length; i += 2)
                table.Rows.Add(rows[i], rows[i + 1]);
            return table;
        }

        /// <summary>
        /// build runs before the list joins the form and before DataBind, so the columns and event
        /// handlers it adds are in place when the rows are bound.
        /// </summary>
        internal static string RenderList(object data, System.Action<ListView> build)
        {
            return WebRequest.RenderPage((page, form) =>
            {
                ListView list = new ListView { ID = "List", ShowFooter = true };
                build(list);
                form.Controls.Add(list);
                list.DataSource = data;
                list.DataBind();
            });
        }

        private static int Count(string html, string text)
        {
            // Regex.Escape makes the text count literally, so quotes and dots are not pattern
            // characters.
            return Regex.Matches(html, Regex.Escape(text)).Count;
        }

        [Fact]
        public void ListViewWithoutTemplatesDrawsHeaderRowsAndFooterTotal()
        {
            List<ListViewCellDataBoundEventArgs> bound = new List<ListViewCellDataBoundEventArgs>();
            string html = RenderList(Employees("Ann", 100m, "Bob", 200.5m, "Cid", 300m), list =>
            {
                list.Columns.Add(new BoundField { DataField = "NAME", HeaderText = "Name" });
                list.Columns.Add(new BoundField { DataField = "SALARY", HeaderText = "Salary", SummaryFunction = SummaryType.Sum, DataFormatString = "{0:0.00}" });
                list.CellDataBound += (sender, e) => bound.Add(e);
            });

            Assert.Matches("<th[^>]*default_ghc[^>]*>Name</th>", html);
            Assert.Matches("<th[^>]*default_ghc[^>]*>Salary</th>", html);
            // Three rows go normal, alternate, normal, giving two default_g_rows and one
            // default_g_a_rows.
            Assert.Equal(2, Count(html, "class=\"default_g_rows\""));
            Assert.Equal(1, Count(html, "class=\"default_g_a_rows\""));
            // Singleline lets . cross line breaks, so one pattern checks the order: header, the
            // rows inside the ajax markers, then the footer.
            Assert.Matches(new Regex("default_g_header.*<!--ajax_begin:List--><div[^>]*default_g_rows_container.*>Ann<.*>Bob<.*>Cid<.*<!--ajax_end-->.*default_g_footer", RegexOptions.Singleline), html);
            // The footer sums 100 + 200.5 + 300 = 600.5, and {0:0.00} formats it as 600.50.
            Assert.Matches("default_gfc[^>]*>600.50</td>", html);
            // Two header cells, then 3 rows × 2 columns = 6 data cells, of which the one alternate
            // row gives 2.
            Assert.Equal(2, bound.Count(e => e.CellType == DataControlCellType.Header));
            Assert.Equal(6, bound.Count(e => e.CellType == DataControlCellType.DataCell));
            Assert.Equal(2, bound.Count(e => e.CellType == DataControlCellType.DataCell && e.RowState == DataControlRowState.Alternate));
        }

        [Fact]
        public void ListViewWithoutRowsShowsNoDataFound()
        {
            string html = RenderList(Employees(), list =>
                list.Columns.Add(new BoundField { DataField = "SALARY", HeaderText = "Salary", SummaryFunction = SummaryType.Average }));

            // An empty source still draws the header row but no default_g_rows row.
            Assert.Contains("No data found.", html);
            Assert.Contains(">Salary</th>", html);
            Assert.DoesNotContain("default_g_rows\"", html);
        }

        [Fact]
        public void MatrixColumnBecomesOneColumnPerMatrixRow()
        {
            DataTable quarters = new DataTable();
            quarters.Columns.Add("QUARTER", typeof(string));
            quarters.Rows.Add("Q1");
            quarters.Rows.Add("Q2");
            DataTable sales = new DataTable();
            sales.Columns.Add("REGION", typeof(string));
            sales.Columns.Add("Q1", typeof(int));
            sales.Columns.Add("Q2", typeof(int));
            sales.Rows.Add("Asia", 1, 2);
            sales.Rows.Add("Europe", 10, 20);

            string html = RenderList(sales, list =>
            {
                // MatrixColumns lists the values the matrix column expands into.
                list.MatrixColumns = quarters.DefaultView;
                list.Columns.Add(new BoundField { DataField = "REGION", HeaderText = "Region" });
                list.Columns.Add(new BoundField { DataField = "QUARTER", MatrixColumn = true, SummaryFunction = SummaryType.Max });
            });

            // The QUARTER field draws no header of its own; it becomes one column per
            // MatrixColumns row, each headed and bound by that row's value.
            Assert.Equal(new[] { "Region", "Q1", "Q2" }, Regex.Matches(html, "<th[^>]*>([^<]*)</th>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Matches(">Europe</td><td[^>]*>10</td><td[^>]*>20</td>", html);
            // The Max footer takes each column's largest value: max(1, 10) = 10 and max(2, 20) =
            // 20.
            Assert.Matches("default_gfc[^>]*>10</td><td[^>]*default_gfc[^>]*>20</td>", html);
        }

        [Fact]
        public void RegisterAddsJQueryAndEachStyleSheetOnce()
        {
            string html = WebRequest.RenderPage((page, form) =>
            {
                Label a = new Label(), b = new Label();
                form.Controls.Add(a);
                form.Controls.Add(b);
                // Both labels register on Load, and b also adds Tab.css.
                a.Load += (sender, e) => { PageManager.Register(a); PageManager.RegisterPageStyleSheet(a, "Grid_CSS", "CSS/Grid.css"); };
                b.Load += (sender, e) => { PageManager.Register(b); PageManager.RegisterPageStyleSheet(b, "Grid_CSS", "CSS/Grid.css"); PageManager.RegisterPageStyleSheet(b, "Tab_CSS", "CSS/Tab.css"); };
            });

            // Two Register calls and two Grid_CSS registrations under the same key still give one
            // script reference and one link each.
            Assert.Equal(1, Count(html, "WebResource.axd"));
            Assert.Equal(1, Count(html, "Resources/Default/CSS/Grid.css"));
            Assert.Equal(1, Count(html, "Resources/Default/CSS/Tab.css"));
            // Newlines are replaced because . does not match them without Singleline; the link
            // must sit inside the head.
            Assert.Matches("<head>.*<link[^>]*stylesheet.*</head>", html.Replace("\n", " "));
        }

        [Fact]
        public void GlobalizedAttributesReadTheirTextsFromTheResources()
        {
            // Read through TypeDescriptor, the HeaderPrompt property's Description and Category
            // give these texts.
            System.ComponentModel.PropertyDescriptor prompt = System.ComponentModel.TypeDescriptor.GetProperties(typeof(ImageField))["HeaderPrompt"];
            Assert.Equal("The prompt key of the header text.", prompt.Description);
            Assert.Equal("Prompt", prompt.Category);
        }

        [Fact]
        public void StreamCompressGzipsOnlyWhenAsked()
        {
            // Runs once with a gzip Accept-Encoding and once without any.
            foreach (string accept in new[] { "gzip, deflate", null })
            {
                WebRequest request = new WebRequest(accept);
                HttpContext context = new HttpContext(request);
                PageManager.StreamCompress(context);
                context.Response.Write("compressed text");
                // Flush pushes the written text through whatever StreamCompress set up on the
                // response.
                context.Response.Flush();

                if (accept == null)
                {
                    Assert.False(request.Headers.ContainsKey("Content-Encoding"));
                    Assert.Equal("compressed text", request.Text);
                    continue;
                }
                Assert.Equal("gzip", request.Headers["Content-Encoding"]);
                // 0x1f 0x8b are the two magic bytes every gzip stream starts with.
                Assert.Equal(new byte[] { 0x1f, 0x8b }, request.Body.ToArray().Take(2));
            }
        }
    }

    /// <summary>
    /// Joins the Database collection, so the shared fixture has run before the prompts are looked
    /// up.
    /// </summary>
    [Collection("Database")]
    public class PromptFieldTests
    {
        [Fact]
        public void FieldHeadersComeFromTheirPrompts()
        {
            string html = ControlTests.RenderList(ControlTests.Employees("Ann", 1m), list =>
            {
                // regions.Name names a table and property, and countries.country_name a table and
                // column; both give their prompt text as the header.
                list.Columns.Add(new ImageField { HeaderPrompt = "regions.Name", DataImageUrlField = "NAME" });
                list.Columns.Add(new BoundField { HeaderPrompt = "countries.country_name", DataField = "NAME" });
                list.Columns.Add(new BoundField { HeaderPrompt = "regions.Name", HeaderText = "Given", DataField = "NAME" });
            });

            // An explicit HeaderText wins over the prompt, so the third header stays Given.
            Assert.Matches(">Region name</th><th[^>]*>Country</th><th[^>]*>Given</th>", html);
        }
    }
}
