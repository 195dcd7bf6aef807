/*
 * Tests AjaxReflection, which finds methods marked AjaxMethod on a target and invokes them,
 * writing the result as text in the requested ReturnType. The tests also cover the JSON helpers
 * and the AJAX response settings. AjaxTarget supplies one method per result kind: a decimal, an
 * array, a Hashtable, a plain object, a list, a DataTable, a reader, a throwing method and an
 * unmarked one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using Water.Web;
using Water.Web.JSON;
using Xunit;

namespace Water.Tests
{
    public class AjaxTarget
    {
        public class Point
        {
            public int X { get; set; }
            public string Name { get; set; }
        }

        [AjaxMethod] public decimal Price() { return 2.5m; }
        [AjaxMethod] public int[] Numbers() { return new[] { 1, 2 }; }
        [AjaxMethod] public Hashtable Options() { return new Hashtable { { 1, "one" } }; }
        [AjaxMethod] public Point Origin() { return new Point { X = 0, Name = "O" }; }
        [AjaxMethod] public List<Point> Points() { return new List<Point> { new Point { X = 1, Name = "A" }, new Point { X = 2 } }; }
        [AjaxMethod] public DataTable Table() { return Rows(); }
        [AjaxMethod] public IDataReader Reader() { return Rows().CreateDataReader(); }
        [AjaxMethod] public void Fail() { throw new InvalidOperationException("failed inside"); }
        public string Hidden() { return "hidden"; }

        /// <summary>
        /// Row 2 has a DBNull NAME, which both the table and reader results must write as JSON
        /// null.
        /// </summary>
        private static DataTable Rows()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add(1, "Asia");
            table.Rows.Add(2, DBNull.Value);
            return table;
        }
    }

    public class AjaxTests
    {
        private static string Invoke(string method, ReturnType returnType)
        {
            AjaxTarget target = new AjaxTarget();
            // The method is resolved first, so an unknown or unmarked name throws before any
            // invocation.
            return AjaxReflection.InvokeMethod(target, AjaxReflection.MethodInfo(target, method), null, returnType);
        }

        [Fact]
        public void MethodInfoAcceptsOnlyAjaxMethods()
        {
            Assert.Equal("Price", AjaxReflection.MethodInfo(new AjaxTarget(), "Price").Name);
            // MethodInfo throws a plain Exception, with distinct messages for an unmarked method
            // and a missing one.
            Exception notAjax = Assert.Throws<Exception>(() => AjaxReflection.MethodInfo(new AjaxTarget(), "Hidden"));
            Assert.Equal("The method Hidden is not marked as an AJAX method.", notAjax.Message);
            Exception missing = Assert.Throws<Exception>(() => AjaxReflection.MethodInfo(new AjaxTarget(), "Nothing"));
            Assert.Equal("The method Nothing was not found.", missing.Message);
        }

        [Fact]
        public void InvokeMethodWritesEachReturnType()
        {
            Assert.Equal("2.5", Invoke("Price", ReturnType.OnlyValue));
            Assert.Equal("[1,2]", Invoke("Numbers", ReturnType.Array));
            Assert.Equal("{\"1\":\"one\"}", Invoke("Options", ReturnType.JSON));
            Assert.Equal("{\"X\":0,\"Name\":\"O\"}", Invoke("Origin", ReturnType.JSON));
            // Properties keep declaration order, and a null Name is written as null.
            Assert.Equal("[{\"X\":1,\"Name\":\"A\"},{\"X\":2,\"Name\":null}]", Invoke("Points", ReturnType.JSONInArray));
            Assert.Equal("[{\"ID\":1,\"NAME\":\"Asia\"},{\"ID\":2,\"NAME\":null}]", Invoke("Table", ReturnType.JSONInArray));
            // Each reader row becomes an array of its values in column order.
            Assert.Equal("[[1,\"Asia\"],[2,null]]", Invoke("Reader", ReturnType.ArrayInArray));
        }

        [Fact]
        public void InvokeMethodRefusesAMismatchAndPassesOnTheMethodsException()
        {
            // A result that does not fit the requested type, such as an array asked for as
            // OnlyValue, is refused with a plain Exception.
            Exception refused = Assert.Throws<Exception>(() => Invoke("Numbers", ReturnType.OnlyValue));
            Assert.Equal("The return value cannot be converted to the requested return type.", refused.Message);
            Assert.Throws<Exception>(() => Invoke("Price", ReturnType.ArrayInArray));

            // The invoked method's exception arrives with its own type and message, not wrapped in
            // TargetInvocationException.
            InvalidOperationException inner = Assert.Throws<InvalidOperationException>(() => Invoke("Fail", ReturnType.OnlyValue));
            Assert.Equal("failed inside", inner.Message);
        }

        [Fact]
        public void JSONFacadeRoundTripsADictionary()
        {
            string json = JSONFacade.toJSON(new Hashtable { { "name", "Asia" }, { "size", 3 } });
            IDictionary back = JSONFacade.fromJSON(json);
            Assert.Equal("Asia", back["name"]);
            // The number comes back as int 3 after the round trip.
            Assert.Equal(3, back["size"]);
            Assert.Equal(2, back.Count);
        }

        [Fact]
        public void JSONSettingUtilWritesAnObjectLiteralBody()
        {
            Hashtable options = new Hashtable();
            Assert.Equal("", JSONSettingUtil.ToKeyValue(options));
            JSONSettingUtil.SetHashtable(options, "expandall", true);
            // Setting a key twice keeps only the last value, and bool false is written as the
            // literal false.
            JSONSettingUtil.SetHashtable(options, "expandall", false);
            Assert.Equal("expandall:false", JSONSettingUtil.ToKeyValue(options));
            // Strings are written as they are, so the quotes around 'click' must be part of the
            // value.
            JSONSettingUtil.SetHashtable(options, "event", "'click'");
            JSONSettingUtil.SetHashtable(options, "active", 2);
            // Hashtable order is not fixed, so the pairs are sorted before comparing.
            List<string> pairs = new List<string>(JSONSettingUtil.ToKeyValue(options).Split(','));
            pairs.Sort();
            Assert.Equal(new[] { "active:2", "event:'click'", "expandall:false" }, pairs);
        }

        [Fact]
        public void ConfigureAJAXResponseSendsUncachedUtf8Json()
        {
            WebRequest request = new WebRequest();
            HttpResponse response = new HttpContext(request).Response;
            ConfigureResponse.ConfigureAJAXResponse(response);
            response.Write("{}");
            // Flushing sends the headers to the test request so they can be read from it.
            response.Flush();
            Assert.Equal("application/json", request.Headers["Content-Type"]);
            Assert.Equal("utf-8", response.ContentEncoding.WebName);
            Assert.Equal("no-cache", request.Headers["Cache-Control"]);
        }
    }
}
