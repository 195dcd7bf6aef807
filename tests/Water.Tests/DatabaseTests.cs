/*
 * Checks the data-access plumbing below BaseDAL: runtime entity registration from an XML file,
 * prompt lookup, database creation from configuration, SQL logging through log4net and parameter
 * caching. It runs in the Database collection, so the fixture's mappings and tables are in place.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using Water.Architecture2.EntityXML;
using Water.DA;
using Water.Web.Prompt;
using Xunit;

namespace Water.Tests
{
    [Collection("Database")]
    public class DatabaseTests
    {
        [Fact]
        public void ParseRegistersTheEntitiesOfAFileAndRefusesAMissingFile()
        {
            // Scratch is mapped onto the regions table with only a key, so its count is the region
            // count, 4.
            string file = Path.Combine(Path.GetTempPath(), "water-scratch.xml");
            File.WriteAllText(file, "<water-entity><entity class=\"Water.Tests.Scratch\" table=\"regions\"><key-property name=\"Id\" column=\"id\" /></entity></water-entity>");
            new EntityXMLParser().Parse(file);
            // The file is deleted right after parsing, so the count below works from the
            // registered mapping and the second Parse meets a missing file.
            File.Delete(file);
            Assert.Equal(4, new ScratchDAL().GetCount());

            Exception ex = Assert.Throws<Exception>(() => new EntityXMLParser().Parse(file));
            Assert.Equal("The file " + file + " was not found.", ex.Message);
        }

        [Fact]
        public void PromptProxyAnswersByPropertyOrColumn()
        {
            Assert.Equal("Region name", PromptProxy.GetPromptDesc("regions.Name"));
            // Lookup works by table and property or by table and column, in any letter case; an
            // unknown key comes back unchanged, and null gives null.
            Assert.Equal("Country", PromptProxy.GetPromptDesc("COUNTRIES.COUNTRY_NAME"));
            Assert.Equal("nothing.here", PromptProxy.GetPromptDesc("nothing.here"));
            Assert.Null(PromptProxy.GetPromptDesc(null));
        }

        [Fact]
        public void DatabaseFactoryCreatesTheClassTheConfigurationNames()
        {
            Assert.Equal("Water.DA.MySqlDatabase", DatabaseFactory.CreateDatabase().GetType().FullName);
            Database named = DatabaseFactory.CreateDatabase("WaterTest");
            Assert.Equal("Water.DA.MySqlDatabase", named.GetType().FullName);
            Assert.Equal("WaterTest", named.ConnectionStringName);
            // Convert.ToInt64 accepts whichever integer type the provider returns for 1 + 2.
            Assert.Equal(3L, Convert.ToInt64(named.ExecuteScalar(CommandType.Text, "SELECT 1 + 2")));
        }

        [Fact]
        public void ShowSqlLogsEachStatementThroughLog4net()
        {
            MemoryAppender appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);
            try
            {
                new RegionDAL().GetCount();
                // With ShowSql off, nothing is logged.
                Assert.Empty(appender.GetEvents());

                DatabaseGlobalSetting.ShowSql = true;
                new RegionDAL().IsExist(2);
                string logged = appender.GetEvents().Single().RenderedMessage;
                // IsExist wraps the key query in a COUNT(*) and logs the statement followed by its
                // parameters in a single message.
                Assert.StartsWith("SQL:SELECT COUNT(*) FROM (SELECT * FROM (SELECT T.id AS ID", logged);
                Assert.EndsWith("PARAMETERS:[@ID=2]", logged);
            }
            finally
            {
                // ShowSql and the log4net configuration are process-wide, so they are put back
                // even when an assertion fails.
                DatabaseGlobalSetting.ShowSql = false;
                log4net.LogManager.ResetConfiguration();
            }
        }

        [Fact]
        public void ParameterCacheHandsASecondCommandClonesOfTheFirstOnesParameters()
        {
            Database db = DatabaseFactory.CreateDatabase();
            ParameterCache cache = new ParameterCache();
            DbCommand first = db.CreateSqlCommand("SELECT @A * 2");
            db.AddInParameter(first, "A", (int)DbType.Int32, 21);

            // SetParameters stores the first command's parameters and leaves them on that command.
            cache.SetParameters(first, db);
            Assert.Single(first.Parameters);
            Assert.True(cache.IsParameterCached(db, first));

            DbCommand second = db.CreateSqlCommand("SELECT @A * 2");
            cache.SetParameters(second, db);
            // The second command, built without parameters, gets new parameter objects from the
            // cache carrying the value 21, so the query gives 42.
            Assert.NotSame(first.Parameters[0], second.Parameters[0]);
            Assert.Equal(42L, Convert.ToInt64(db.ExecuteScalar(second)));
        }
    }
}
