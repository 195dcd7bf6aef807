/*
 * Exercises BaseDAL<T> against the test database through the small DAL subclasses: insert, update,
 * delete, existence checks, counts, maximum ids, lookups, paging, joins, pivot queries and the
 * self-description table. Every class in the "Database" collection shares one DatabaseFixture, and
 * xUnit runs those classes one at a time. The expected counts and names therefore depend on the
 * rows in the database after the fixture has run. Tests that change the notes table read rows back
 * by a title of their own through FindNote.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Water.Architecture2.IDAL;
using Water.Web.Controls;
using Xunit;

namespace Water.Tests
{
    [Collection("Database")]
    public class BaseDALTests
    {
        /// <summary>
        /// Wraps one condition in a WhereFields so a test can pass a single-field filter in one
        /// expression.
        /// </summary>
        private static WhereFields Where(string name, OperatorType op, object value)
        {
            WhereFields whereFields = new WhereFields();
            whereFields.Add(name, op, value);
            return whereFields;
        }

        /// <summary>
        /// SingleOrDefault returns null when no note has the title and throws when two do, so every
        /// test inserts under a title no other test uses.
        /// </summary>
        private static Note FindNote(string title)
        {
            return new NoteDAL().Find(Where("Title", OperatorType.Equals, title)).SingleOrDefault();
        }

        [Fact]
        public void InsertWritesMappedPropertiesButNotInsertIgnoreColumns()
        {
            // Stamp is given a value, yet the row read back holds the database default, which
            // shows the Stamp column is left out of the INSERT.
            Assert.Equal(1, new NoteDAL().Insert(new Note { Title = "insert", Body = "body", Stamp = "mine" }));

            Note note = FindNote("insert");
            Assert.True(note.Id > 0);
            Assert.Equal("body", note.Body);
            Assert.Equal("db-default", note.Stamp);
        }

        [Fact]
        public void UpdateByIdAndByWhereFields()
        {
            NoteDAL dal = new NoteDAL();
            dal.Insert(new Note { Title = "update", Body = "old" });
            int id = FindNote("update").Id;

            // Both Update overloads return the affected row count; the first targets the row by
            // its key and the second by a Title condition.
            Assert.Equal(1, dal.Update(new Hashtable { { "Body", "by id" } }, id));
            Assert.Equal("by id", FindNote("update").Body);

            Assert.Equal(1, dal.Update(new Hashtable { { "Body", "by where" } }, Where("Title", OperatorType.Equals, "update")));
            Assert.Equal("by where", FindNote("update").Body);
        }

        [Fact]
        public void DeleteByIdAndByWhereFields()
        {
            NoteDAL dal = new NoteDAL();
            dal.Insert(new Note { Title = "delete-1" });
            dal.Insert(new Note { Title = "delete-2" });

            // The id delete removes delete-1, so the Like pattern afterwards matches only delete-2
            // and the count is 1.
            Assert.Equal(1, dal.Delete(FindNote("delete-1").Id));
            Assert.Equal(1, dal.Delete(Where("Title", OperatorType.Like, "delete-%")));
            Assert.Null(FindNote("delete-1"));
            Assert.Null(FindNote("delete-2"));
        }

        [Fact]
        public void IsExistByIdFieldAndWhereFields()
        {
            RegionDAL dal = new RegionDAL();
            // The region ids run from 1 to 4, so id 99 and the condition Id > 4 both find nothing.
            Assert.True(dal.IsExist(1));
            Assert.False(dal.IsExist(99));
            // The two-string overload checks one field for one value.
            Assert.True(dal.IsExist("Name", "Asia"));
            Assert.False(dal.IsExist(Where("Id", OperatorType.Greater, 4)));
        }

        [Fact]
        public void GetCountWithAndWithoutConditions()
        {
            CountryDAL dal = new CountryDAL();
            Assert.Equal(5, dal.GetCount());
            // The Hashtable overload filters on RegionId = 1, and two countries match.
            Assert.Equal(2, dal.GetCount(new Hashtable { { "RegionId", 1 } }));
            // IsNull takes no value, so null is passed; it matches the one country without a
            // region.
            Assert.Equal(1, dal.GetCount(Where("RegionId", OperatorType.IsNull, null)));
        }

        [Fact]
        public void GetMaxId()
        {
            Assert.Equal(4, new RegionDAL().GetMaxId());

            NoteDAL notes = new NoteDAL();
            // Deleting every note leaves an empty table, and GetMaxId then gives 0 rather than
            // failing.
            notes.Delete(Where("Id", OperatorType.Greater, 0));
            Assert.Equal(0, notes.GetMaxId());
        }

        [Fact]
        public void FindByIDGivesTheRowOrNull()
        {
            Assert.Equal("Asia", new RegionDAL().FindByID(3).Name);
            // A missing key gives null instead of throwing.
            Assert.Null(new RegionDAL().FindByID(99));
        }

        [Fact]
        public void KeyMethodsRefuseCompositeKeys()
        {
            // Sale's mapping has no single key, so the key-based methods throw, and each message
            // names the method that refused.
            SaleDAL dal = new SaleDAL();
            Assert.Contains("IsExist(int id)", Assert.Throws<Exception>(() => dal.IsExist(1)).Message);
            Assert.Contains("GetMaxID", Assert.Throws<Exception>(() => dal.GetMaxId()).Message);
        }

        [Fact]
        public void GetAllFillsEntitiesInDefaultOrder()
        {
            // With no order given, rows come back in the entity's default order, here ascending
            // Id.
            List<Region> regions = new RegionDAL().GetAll();
            Assert.Equal(new[] { 1, 2, 3, 4 }, regions.Select(r => r.Id));
            Assert.Equal("Europe", regions[0].Name);
        }

        [Fact]
        public void FindWithLikeMatchesCaseOnlyWithIgnoreCase()
        {
            RegionDAL dal = new RegionDAL();
            WhereFields ignoreCase = new WhereFields();
            // The fourth argument of Add asks for a case-insensitive match; the plain Where call
            // below uses the same pattern without it and finds nothing, so Like compares
            // case-sensitively here.
            ignoreCase.Add("Name", OperatorType.Like, "%EUR%", true);

            Assert.Equal("Europe", dal.Find(ignoreCase).Single().Name);
            Assert.Empty(dal.Find(Where("Name", OperatorType.Like, "%EUR%")));
        }

        [Fact]
        public void PagingThroughMySqlDatabase()
        {
            // The first two arguments skip one row and take two: ordered by ID the regions are 1,
            // 2, 3, 4, so the page is 2 and 3.
            Assert.Equal(new[] { 2, 3 }, new RegionDAL().GetAll(1, 2, "ID").Select(r => r.Id));

            // Of the two countries with RegionId 1 ordered by ID descending, skipping one and
            // taking one leaves Germany; the DataSet column comes back under the upper-cased alias
            // COUNTRYNAME.
            DataSet page = new CountryDAL().FindToDataSet(Where("RegionId", OperatorType.Equals, 1), 1, 1, "ID DESC");
            Assert.Equal("Germany", page.Tables[0].Rows.Cast<DataRow>().Single()["COUNTRYNAME"]);

            // Sale has no default-orderby-express, and LIMIT paging needs an order.
            Assert.Equal("Paging needs a sort expression.", Assert.Throws<Exception>(() => new SaleDAL().GetAll(0, 2)).Message);
        }

        [Fact]
        public void RefPropertyJoinsTheDisplayPropertyUnderItsAlias()
        {
            // RegionName is not a column of the countries table; it is filled from the referenced
            // region's name.
            Dictionary<string, string> regionNames = new CountryDAL().GetAll().ToDictionary(c => c.CountryName, c => c.RegionName);
            Assert.Equal("Europe", regionNames["France"]);
            Assert.Equal("Asia", regionNames["Japan"]);
            // LeftJoin keeps a country without a region.
            Assert.Null(regionNames["Nowhere"]);
        }

        [Fact]
        public void MatrixQueriesPivotTheColumnValues()
        {
            SaleDAL dal = new SaleDAL();
            // Gives the distinct QUARTER values as a view, Q1 to Q3 in order, which the next call
            // turns into one column each.
            DataView quarters = dal.GetMatrixColumns(null, "QUARTER,YEAR", "REGION", "AMOUNT", SummaryType.Sum, "QUARTER");
            Assert.Equal(new[] { "Q1", "Q2", "Q3" }, quarters.Table.Rows.Cast<DataRow>().Select(r => (string)r[0]));

            DataTable matrix = new DataTable();
            // Each quarter value becomes a summed column for every REGION; a region with no sale
            // in a quarter gets DBNull, as North does for Q3.
            using (IDataReader reader = dal.FindMatrixToDataReader(null, "REGION", "QUARTER,YEAR", "REGION", "AMOUNT", SummaryType.Sum, quarters))
                matrix.Load(reader);
            DataRow north = matrix.Select("REGION = 'North'").Single();
            Assert.Equal(20m, Convert.ToDecimal(north["Q2"]));
            Assert.Equal(DBNull.Value, north["Q3"]);
            Assert.Equal(1m, Convert.ToDecimal(matrix.Select("REGION = 'South'").Single()["Q3"]));

            // The Amount > 8 condition leaves only one region row.
            Assert.Equal(1, dal.GetMatrixCount(Where("Amount", OperatorType.Greater, 8), "QUARTER,YEAR", "REGION", "AMOUNT", SummaryType.Sum, quarters));

            // A value with a quote, and the text "null", each still give a summed column.
            DataTable odd = new DataTable();
            odd.Columns.Add("QUARTER");
            odd.Rows.Add("Q1");
            odd.Rows.Add("Q'");
            odd.Rows.Add("null");
            matrix = new DataTable();
            using (IDataReader reader = dal.FindMatrixToDataReader(null, "REGION", "QUARTER,YEAR", "REGION", "AMOUNT", SummaryType.Sum, odd.DefaultView))
                matrix.Load(reader);
            // The quoted value keeps its name as it is, while the text "null" comes back as the
            // column NULL.
            Assert.Equal(new[] { "REGION", "Q1", "Q'", "NULL" }, matrix.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(10m, Convert.ToDecimal(matrix.Select("REGION = 'North'").Single()["Q1"]));
        }

        [Fact]
        public void GetSelfListsThePropertiesWithTheirPrompts()
        {
            // An empty WhereFields lists every property; the ref property RegionName is not among
            // the rows.
            DataTable self = new CountryDAL().GetSelf(new WhereFields()).Tables[0];
            Dictionary<string, string> prompts = self.Rows.Cast<DataRow>().ToDictionary(r => (string)r["NAME"], r => (string)r["PROMPT"]);

            Assert.Equal(new[] { "Id", "CountryName", "RegionId" }, prompts.Keys);
            Assert.Equal("Country", prompts["CountryName"]);
            // Without a prompt the key comes back as it is.
            Assert.Equal("countries.RegionId", prompts["RegionId"]);
        }

        [Fact]
        public void QueryOnlyEntityReadsItsSqlAndRefusesInsert()
        {
            EuropeCountryDAL dal = new EuropeCountryDAL();
            // The entity reads its rows from the SQL in its mapping, and its DAL refuses writes
            // with a fixed message.
            Assert.Equal(new[] { "Germany", "France" }, dal.GetAll().Select(c => c.CountryName));
            Exception ex = Assert.Throws<Exception>(() => dal.Insert(new Hashtable { { "CountryName", "Italy" } }));
            Assert.Equal("The method Insert is not supported for this entity.", ex.Message);
        }

        [Fact]
        public void UnmappedPropertyAndUnregisteredEntityThrow()
        {
            // The message gives the unknown property name upper-cased.
            Exception ex = Assert.Throws<Exception>(() => new RegionDAL().Update(new Hashtable { { "Nope", 1 } }, 1));
            Assert.Equal("The entity Water.Tests.Region has no mapped property NOPE.", ex.Message);

            // Unmapped has no registered mapping, so even a plain count throws.
            ex = Assert.Throws<Exception>(() => new UnmappedDAL().GetCount());
            Assert.Equal("No entity mapping is registered for Water.Tests.Unmapped.", ex.Message);
        }
    }
}
