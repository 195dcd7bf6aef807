/*
 * Checks the demo site end to end over HTTP against a MySQL database reset to known rows.
 * DemoRows, used as an xUnit class fixture, clears and refills countries, locations and menu
 * before the tests run, and one test also rewrites employees through Execute. Each test fetches a
 * page or handler with Get and matches the returned HTML or JSON with string and regex assertions.
 * The site must already be running on the expected port.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace demo.Tests
{
    /// <summary>
    /// Puts known rows into the demo database that 001_demo/src/Web.config names.
    /// </summary>
    public class DemoRows
    {
        public DemoRows()
        {
            // Deleting first makes the inserts independent of leftover rows. Countries are
            // inserted in the order JP, DE, BR, CA, FR, so assertions that see BR,CA,DE,FR,JP show
            // the site sorts them. DE owns locations 1 and 3, and FR owns 2.
            Execute("DELETE FROM countries; DELETE FROM locations; DELETE FROM menu;"
                + "INSERT INTO countries VALUES ('JP', 'Japan', 3), ('DE', 'Germany', 1), ('BR', 'Brazil', 2), ('CA', 'Canada', 2), ('FR', 'France', 1);"
                + "INSERT INTO locations VALUES (1, 'Main St 1', '10115', 'Berlin', NULL, 'DE'), (2, 'Rue 2', '75001', 'Paris', NULL, 'FR'), (3, 'Unter 3', '80331', 'Munich', 'Bavaria', 'DE');"
                + "INSERT INTO menu VALUES (1, 0, 'Home', NULL, '0'), (2, 1, 'Countries', 'NestedMain.aspx', '1'), (3, 0, 'Staff', NULL, '0'), (4, 3, 'Employees', 'test_listview.aspx', '1');");
        }

        public static void Execute(string sql)
        {
            // Each call opens and disposes its own connection, and a failing statement throws out
            // of the calling test.
            using (MySqlConnection connection = new MySqlConnection("Server=localhost;Database=demo;User ID=demo;Password=demo"))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Requests to the site that 001_demo/start.sh serves, at http://127.0.0.1:$PORT/ (8080 by default).
    /// </summary>
    public class SiteTests : IClassFixture<DemoRows>
    {
        private static string Get(string path)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // WebClient throws WebException on an error status, which the autocomplete tests
                // rely on.
                return client.DownloadString("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/" + path);
            }
        }

        private static string Countries(string json)
        {
            // Returns the COUNTRY_ID values in response order, for example CA,DE.
            return string.Join(",", Regex.Matches(json, "\"COUNTRY_ID\":\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void TestListViewListsEmployeesWithTotalOrNoData()
        {
            DemoRows.Execute("DELETE FROM employees; INSERT INTO employees (employee_id, first_name, last_name, salary) VALUES (100, 'Steven', 'King', 24000), (101, 'Neena', 'Kochhar', 17000.5);");
            string html = Get("Pages/test_listview.aspx");
            // Singleline lets .* cross lines. The last cell expects the total 24000 + 17000.5 =
            // 41000.50, printed with two decimals like each salary.
            Assert.Matches(new Regex(">Salary</th>.*>100<.*>Steven<.*>King<.*>24000.00<.*>101<.*>Neena<.*>17000.50<.*default_gfc[^>]*>41000.50</td>", RegexOptions.Singleline), html);

            DemoRows.Execute("DELETE FROM employees;");
            html = Get("Pages/test_listview.aspx");
            Assert.Contains("No data found.", html);
            // The closing quote limits the search to that exact attribute value, so longer ids
            // that merely begin with default_g_rows do not count.
            Assert.DoesNotContain("default_g_rows\"", html);
        }

        [Fact]
        public void GetSelfListsTheLocationPropertiesWithTheirPrompts()
        {
            // Whitespace between tags is collapsed so the assertions can match adjacent elements.
            string html = Regex.Replace(Get("Pages/GetSelf.aspx"), ">\\s+<", "><");
            Assert.Contains("<div id=\"Container1\"><div><table cellspacing=\"0\" rules=\"all\" border=\"1\" id=\"GridView1\"", html);
            Assert.Contains("<th scope=\"col\">NAME</th><th scope=\"col\">PROMPT</th>", html);
            Assert.Contains("<td>locations</td><td>LOCATION_ID</td><td>Location ID</td>", html);
            Assert.Contains("<td>locations</td><td>STATE_PROVINCE</td><td>State or province</td>", html);
            // Only bare <tr> tags are counted; a row tag with attributes would not match.
            Assert.Equal(7, Regex.Matches(html, "<tr>").Count);
        }

        [Fact]
        public void NestedMainNestsAFrameUnderEachCountry()
        {
            string html = Get("Pages/NestedMain.aspx");
            // The capture group reads the id from each frame's src, so the expected string checks
            // both which countries appear and in what order.
            Assert.Equal("BR,CA,DE,FR,JP", string.Join(",", Regex.Matches(html, "<td>\\s*\\w+<br />\\s*<iframe src='Nested_popup.aspx\\?COUNTRY_ID=(\\w+)'")
                .Cast<Match>().Select(m => m.Groups[1].Value)));
            Assert.Matches("Germany<br />\\s*<iframe src='Nested_popup.aspx\\?COUNTRY_ID=DE'", html);
        }

        [Fact]
        public void NestedPopupListsOnlyTheLocationsOfItsCountry()
        {
            string html = Get("Pages/Nested_popup.aspx?COUNTRY_ID=DE");
            Assert.Matches(new Regex("<td>1</td><td>Main St 1</td>.*<td>3</td><td>Unter 3</td>", RegexOptions.Singleline), html);
            Assert.DoesNotContain("Paris", html);
        }

        [Fact]
        public void CollapseExpandRendersTheMenuAsAnAccordion()
        {
            string html = Regex.Replace(Get("Pages/CollapseExpand.aspx"), ">\\s+<", "><");
            Assert.Contains("<div class=\"accordion\" id=\"Accordion1\"><div class=\"accordion-item\"><div class=\"accordion-header\">"
                + "<img src=\"../Resources/Default/Images/Arrow/arrow_right_b.png\"  />Home</div><div class=\"accordion-content\" >"
                + "<div class=\"accordion-menu-item\"><img src=\"../Resources/Default/Images/Accordion/defaultarrow.png\"  /><a href=\"NestedMain.aspx\"", html);
            // Staff's child Employees comes from menu row 4, whose parent is 3.
            Assert.Matches("Staff</div><div class=\"accordion-content\" ><div class=\"accordion-menu-item\"><img [^>]*><a href=\"test_listview.aspx\"[^>]*> Employees</a>", html);
            Assert.Equal(2, Regex.Matches(html, "<script src=\"/WebResource.axd").Count);
            Assert.Contains("jQuery(\"#Accordion1\").accordion();", html);
        }

        [Fact]
        public void AutocompleteAnswersMatchingRowsUpToItsLimit()
        {
            string query = "Autocomplete.ashx?TypeName=demo.Objects.DAL.CountriesDAL&MatchField=country_name&q=an";
            // The names containing "an" are Japan, Germany, Canada and France; Brazil is the only
            // one left out.
            Assert.Equal("CA,DE,FR,JP", Countries(Get(query + "&limit=0")));
            // A limit of 2 keeps the first two matches, CA and DE.
            Assert.Equal("CA,DE", Countries(Get(query + "&limit=2")));
            // Without limit, or with GetAllToDataSet as the method, the answer holds all five
            // countries, Brazil included.
            Assert.Equal("BR,CA,DE,FR,JP", Countries(Get(query)));
            Assert.Equal("BR,CA,DE,FR,JP", Countries(Get(query + "&MethodName=GetAllToDataSet")));
            // Only a DAL, and only its IBaseDAL methods, answer.
            Assert.Throws<WebException>(() => Get(query + "&MethodName=GetDataBase"));
            Assert.Throws<WebException>(() => Get(query.Replace("DAL.CountriesDAL", "Model.CountriesInfo") + "&MethodName=ToString"));
        }

        [Fact]
        public void AutocompleteMatchesWithoutCaseUnlessMatchCase()
        {
            string query = "Autocomplete.ashx?TypeName=demo.Objects.DAL.CountriesDAL&MatchField=country_name&q=AN&limit=0";
            Assert.Equal("CA,DE,FR,JP", Countries(Get(query + "&MatchCase=false")));
            // With case matched, upper-case AN finds no name, and the handler answers an empty
            // JSON array.
            Assert.Equal("[]", Get(query + "&MatchCase=true"));
        }
    }
}
