/*
 * Adapts the Database base class to SQL Server. It names parameters with an '@' prefix and copies
 * type, size, value, direction and source-column settings onto SqlParameter objects. It maps CLR
 * types to SqlDbType codes returned as int, which is the same int encoding ConfigureParameter
 * casts back to SqlDbType. It builds paged queries by numbering rows with ROW_NUMBER() OVER (ORDER
 * BY sortExpress) and keeping one inclusive row range. The three paging builders differ in whether
 * the start index is zero- or one-based, in their column aliases and in how the selected fields
 * are placed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Water.Resources.Globalize;

namespace Water.DA
{
    class SqlDatabase : Database
    {
        /// <summary>
        /// Prefix that SQL Server expects on named parameters; CreateParameterName adds it only
        /// when it is missing.
        /// </summary>
        static char parameterToken = '@';

        public SqlDatabase()
        {
        }

        public SqlDatabase(string connectionStringName)
            : base(connectionStringName)
        {
        }

        public override string CreateParameterName( string name )
        {
            // Reads name[0], so an empty name throws IndexOutOfRangeException. "Id" becomes "@Id",
            // while "@Id" is returned unchanged.
            if( name[0] != parameterToken )
                return name.Insert( 0, new string( parameterToken, 1 ) );
            return name;
        }
        /// <summary>
        /// Casts param to SqlParameter, so any other DbParameter type fails with
        /// InvalidCastException, which the catch below does not handle. A null value is stored as
        /// DBNull.Value so the provider sends SQL NULL.
        /// </summary>
        protected override void ConfigureParameter( DbParameter param, int dbType, int size, ParameterDirection direction, bool nullable, string sourceColumn, DataRowVersion sourceVersion, object value )
        {
            try
            {
                ( (SqlParameter)param ).SqlDbType = (SqlDbType)dbType;
                ( (SqlParameter)param ).Size = size;
                ( (SqlParameter)param ).Value = value == null ? DBNull.Value : value;
                ( (SqlParameter)param ).Direction = direction;
                ( (SqlParameter)param ).IsNullable = nullable;
                ( (SqlParameter)param ).SourceColumn = sourceColumn;
                ( (SqlParameter)param ).SourceVersion = sourceVersion;
            }
            catch( SqlException ex )
            {
                // Only SqlException is rewrapped, keeping just its message; other exceptions pass
                // through unchanged.
                throw new Exception( ex.Message );
            }
        }

        /// <summary>
        /// Takes a zero-based start index, and ROW_NUMBER counts from 1. For example, startRowIndex
        /// 20 with pageSize 10 gives rows 21 through 30. The result carries an extra rownum column.
        /// </summary>
        public override string createPagerSql( string sql, int startRowIndex, int pageSize, string sortExpress )
        {
            if (string.IsNullOrEmpty(sortExpress))
                throw new Exception(string.Format(ExceptionResource.ExceptionSoftExpress));
            int startRow = (startRowIndex + 1);
            int endRow = (startRowIndex + pageSize);
            string pagerSql = "SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + sortExpress + ")  AS rownum,* FROM (" + sql + ") T1) T2 WHERE T2.rownum BETWEEN " + startRow.ToString() + " AND  " + endRow.ToString();
            return pagerSql;
        }

        /// <summary>
        /// Here startRowIndex is already a one-based row number, so 21 with pageSize 10 gives rows
        /// 21 through 30. When isSql is true, the input is wrapped as a subquery and fields are
        /// picked in the outer select after ROWINDEX. Otherwise, the input is used as a table or
        /// view name and fields are picked inside. Empty fields mean "*".
        /// </summary>
        public override string CreatePageSql(string tableViewOrSql, string fields, int startRowIndex, int pageSize, string sortExpress,bool isSql)
        {
            if (string.IsNullOrEmpty(sortExpress))
                throw new Exception(string.Format(ExceptionResource.ExceptionSoftExpress));
            int startRow = (startRowIndex );
            int endRow = (startRowIndex + pageSize-1);
            string pagerSql = "";
            string PagerFields= (string.IsNullOrEmpty(fields ))?"*": fields;
            if (isSql )
                pagerSql = "SELECT ROWINDEX," + PagerFields + " FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + sortExpress + ")  AS ROWINDEX,* FROM (" + tableViewOrSql + ") T1) T2 WHERE T2.ROWINDEX BETWEEN " + startRow.ToString() + " AND  " + endRow.ToString();
            else            
                pagerSql = "SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + sortExpress + ")  AS ROWINDEX," + PagerFields + " FROM " + tableViewOrSql + ") T1 WHERE T1.ROWINDEX BETWEEN " + startRow.ToString() + " AND  " + endRow.ToString();            
            return pagerSql;
        }

        /// <summary>
        /// Covers the same zero-based range as createPagerSql but names the column ROWINDEX and
        /// upper-cases the sort expression before use.
        /// </summary>
        public override string CreatePagerSql( string sql, int startRowIndex, int pageSize, string sortExpress )
        {
            if( string.IsNullOrEmpty( sortExpress ) )
                throw new Exception( string.Format( ExceptionResource.ExceptionSoftExpress ) );
            int startRow = ( startRowIndex + 1 );
            int endRow = ( startRowIndex + pageSize );
            string pagerSql = "";
            pagerSql = "SELECT P2.* FROM " +
                                "( SELECT ROW_NUMBER() OVER (ORDER BY " + sortExpress.ToUpper() + ")  AS ROWINDEX,* FROM (" + sql + ") P1) P2 WHERE P2.ROWINDEX BETWEEN " + startRow.ToString() + " AND  " + endRow.ToString();
            return pagerSql;
        }
        /// <summary>
        /// The switch sends Single and Double both to Float. It widens unsigned types: UInt16
        /// becomes Int, UInt32 becomes BigInt and UInt64 becomes Decimal. Both Empty and DBNull
        /// become Variant.
        /// </summary>
        public override int GetDbType( Type type )
        {
            switch( Type.GetTypeCode( type ) )
            {
                case TypeCode.Boolean:
                    return (int)SqlDbType.Bit;
                case TypeCode.Byte:
                    return (int)SqlDbType.TinyInt;
                case TypeCode.Char:
                    return (int)SqlDbType.Char;
                case TypeCode.DateTime:
                    return (int)SqlDbType.DateTime;
                case TypeCode.DBNull:
                    return (int)SqlDbType.Variant;
                case TypeCode.Decimal:
                    return (int)SqlDbType.Decimal;
                case TypeCode.Double:
                    return (int)SqlDbType.Float;
                case TypeCode.Empty:
                    return (int)SqlDbType.Variant;
                case TypeCode.Int16:
                    return (int)SqlDbType.SmallInt;
                case TypeCode.Int32:
                    return (int)SqlDbType.Int;
                case TypeCode.Int64:
                    return (int)SqlDbType.BigInt;
                case TypeCode.SByte:
                    return (int)SqlDbType.TinyInt;
                case TypeCode.Single:
                    return (int)SqlDbType.Float;
                case TypeCode.String:
                    return (int)SqlDbType.VarChar;
                case TypeCode.UInt16:
                    return (int)SqlDbType.Int;
                case TypeCode.UInt32:
                    return (int)SqlDbType.BigInt;
                case TypeCode.UInt64:
                    return (int)SqlDbType.Decimal;
                default:
                    // Handles types with no specific TypeCode. A byte[] becomes VarBinary and a
                    // Guid becomes UniqueIdentifier. An enum reaching here is resolved through its
                    // underlying integer type, so an int-backed enum yields Int. Anything else
                    // becomes Variant.
                    if( type.Equals( Database.TypeOfByteArray ) )
                        return (int)SqlDbType.VarBinary;
                    else if( type.Equals( Database.TypeOfGuid ) )
                        return (int)SqlDbType.UniqueIdentifier;
                    else if( type.IsEnum )
                        return GetDbType( Enum.GetUnderlyingType( type ) );
                    return (int)SqlDbType.Variant;
            }
        }
    }
}
