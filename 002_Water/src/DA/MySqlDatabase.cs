/*
 * Supplies the MySQL dialect to Database. Parameter names get an @ prefix, and a paged query wraps
 * the SQL in a derived table that is sorted and then cut with LIMIT offset,count.
 */
using System;
using Water.Resources.Globalize;

namespace Water.DA
{
    /// <summary>
    /// MariaDB and MySQL, through the provider that the connection string names.
    /// </summary>
    class MySqlDatabase : Database
    {
        static char parameterToken = '@';

        public MySqlDatabase()
        {
        }

        public MySqlDatabase(string connectionStringName)
            : base(connectionStringName)
        {
        }

        public override string CreateParameterName( string name )
        {
            // "id" becomes "@id", while "@id" is returned as it is; an empty name throws at
            // name[0].
            if( name[0] != parameterToken )
                return name.Insert( 0, new string( parameterToken, 1 ) );
            return name;
        }

        public override string CreatePagerSql( string sql, int startRowIndex, int pageSize, string sortExpress )
        {
            // A sort is required, because LIMIT without ORDER BY gives no fixed order of pages.
            if( string.IsNullOrEmpty( sortExpress ) )
                throw new Exception( string.Format( ExceptionResource.ExceptionSoftExpress ) );
            // startRowIndex is the number of rows skipped: 20 and 10 give LIMIT 20,10, which is
            // rows 21 to 30.
            return "SELECT P1.* FROM (" + sql + ") P1 ORDER BY " + sortExpress + " LIMIT " + startRowIndex.ToString() + "," + pageSize.ToString();
        }
    }
}
