/*
 * xUnit builds one instance for the whole Database collection, so the mappings and tables exist
 * before any of its tests run.
 */
using System;
using System.Data;
using System.IO;
using Water.Architecture2.EntityXML;
using Water.DA;
using Xunit;

namespace Water.Tests
{
    /// <summary>
    /// Parses Data/Entity.xml and makes the tables of Data/schema.sql in the database that App.config names.
    /// </summary>
    public class DatabaseFixture
    {
        public static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        public DatabaseFixture()
        {
            new EntityXMLParser().Parse(Path.Combine(DataFolder, "Entity.xml"));
            Database db = DatabaseFactory.CreateDatabase();
            // Statements are split at every semicolon, so none may hold one inside a literal; the
            // piece after the last semicolon is blank and skipped.
            foreach (string sql in File.ReadAllText(Path.Combine(DataFolder, "schema.sql")).Split(';'))
            {
                if (sql.Trim().Length > 0)
                    db.ExecuteNonQuery(CommandType.Text, sql);
            }
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
