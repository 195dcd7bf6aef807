using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using log4net;

namespace Water.DA
{
    /// <summary>
    /// Acts as a base class for providing data access to a database.
    /// </summary>
    public abstract class Database
    {
        /// <summary>
        /// The logger is named after the type declaring this field, so all subclasses log under one
        /// shared logger.
        /// </summary>
        protected static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected internal static readonly Type TypeOfBoolean = typeof(bool);
        protected internal static readonly Type TypeOfSByte = typeof(sbyte);
        protected internal static readonly Type TypeOfChar = typeof(char);
        protected internal static readonly Type TypeOfInt16 = typeof(short);
        protected internal static readonly Type TypeOfInt32 = typeof(int);
        protected internal static readonly Type TypeOfInt64 = typeof(long);
        protected internal static readonly Type TypeOfByte = typeof(byte);
        protected internal static readonly Type TypeOfUInt16 = typeof(ushort);
        protected internal static readonly Type TypeOfUInt32 = typeof(uint);
        protected internal static readonly Type TypeOfUInt64 = typeof(ulong);
        protected internal static readonly Type TypeOfDouble = typeof(double);
        protected internal static readonly Type TypeOfSingle = typeof(float);
        protected internal static readonly Type TypeOfDecimal = typeof(decimal);
        protected internal static readonly Type TypeOfString = typeof(string);
        protected internal static readonly Type TypeOfDateTime = typeof(DateTime);
        protected internal static readonly Type TypeOfObject = typeof(object);
        protected internal static readonly Type TypeOfGuid = typeof(Guid);
        protected internal static readonly Type TypeOfType = typeof(Type);
        protected internal static readonly Type TypeOfByteArray = typeof(byte[]);
        /// <summary>
        /// Same Type as TypeOfSingle; both names refer to float.
        /// </summary>
        protected internal static readonly Type TypeOfFloat = typeof(float);
        protected internal static readonly Type TypeOfTimespan = typeof(TimeSpan);

        /// <summary>
        /// Constructor
        /// </summary>
        public Database()
        {
            // With no name given, connectionStringName stays null, so the default connection
            // string decides the provider.
            Init();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionStringName"></param>
        public Database(string connectionStringName)
        {
            // The name has to be set before Init, because Init reads the provider through this
            // name. Setting it afterwards would build the factory from the default connection
            // string.
            this.connectionStringName = connectionStringName;

            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // The factory is fixed here, once. ConnectionString is re-read on every call, so
            // changing ConnectionStringName later switches the connection string but keeps this
            // provider.
            dbProviderFactory = DbProviderFactories.GetFactory(ProviderName);
        }

        private const string ALIAS = "T";

        private string connectionStringName;

        private DbProviderFactory dbProviderFactory;

        /// <summary>
        /// ConnectionStringName
        /// </summary>
        public string ConnectionStringName
        {
            get { return connectionStringName; }
            // A new name affects later connection strings only. The provider factory chosen at
            // construction stays the same.
            set { connectionStringName = value; }
        }

        /// <summary>
        /// 获取连接字符串的设置
        /// </summary>
        /// <returns></returns>
        private System.Configuration.ConnectionStringSettings GetConnectionStringSettings()
        {
            System.Configuration.ConnectionStringSettings connSetting;
            //获取连接串
            //如果没有连接串的key值，说明采用默认连接串
            if (string.IsNullOrEmpty(this.ConnectionStringName))
            {
                connSetting = Water.Util.Configuration.GetConnectionString();
            }
            else//采用制定的连接串
            {
                connSetting = Water.Util.Configuration.GetConnectionString(ConnectionStringName);
            }
            return connSetting;
        }
 


        /// <summary>
        /// Database Provider Name
        /// </summary>
        public string ProviderName
        {
            // The settings are looked up again on every read; nothing is cached.
            get { return GetConnectionStringSettings().ProviderName; }
        }
        /// <summary>
        /// Database Connection String
        /// </summary>

        public string ConnectionString
        {
            get { return GetConnectionStringSettings().ConnectionString; }
        }

        /// <summary>
        /// Attempts to obtain and open a <see cref="IDbConnection"/>.
        /// </summary>
        /// <returns>An opened database connection.</returns>
        protected DbConnection OpenConnection()
        {
            DbConnection conn = null;

            try
            {
                conn = CreateConnection();
                conn.Open();
            }
            catch (Exception e)
            {
                // A connection that was created but failed to open is closed before the error is
                // rethrown. Callers receive a plain Exception carrying the original message, not
                // the provider's exception type.
                if (conn != null) conn.Close();
                throw new Exception(e.Message);
            }

            return conn;
        }

        #region Command Creation

        /// <summary>
        /// Creates a SQL <see cref="DbCommand"/> for a SQL statement.
        /// </summary>
        /// <param name="sql">Text les the SQL statement.</param>
        /// <returns></returns>
        public DbCommand CreateSqlCommand(string sql)
        {
            // A command built here has no connection yet. The Execute methods attach one, or a
            // transaction's connection, just before running it.
            return CreateCommand(CommandType.Text, sql);
        }

        /// <summary>
        /// Creates the command base.
        /// </summary>
        /// <param name="tableOrViewName">Name of the table or view.</param>
        /// <returns></returns>
        public DbCommand CreateTableOrViewCommand(string tableOrViewName)
        {
            return CreateCommand(CommandType.TableDirect, tableOrViewName);
        }

        /// <summary>
        /// Creates the Procedure command base.
        /// </summary>
        /// <param name="procedureName">Name of the stored procedure.</param>
        /// <returns></returns>
        public DbCommand CreateProcedureCommand(string procedureName)
        {
            // Parameters for the procedure are added afterwards through the Add...Parameter
            // methods.
            return CreateCommand(CommandType.StoredProcedure, procedureName);
        }

        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// Executes a stored procedure or SQL statement that does not return data, using the provided parameter values.  This method opens and closes its own connection.
        /// This method is useful when updating a database without using a <see cref="DataSet"/> to cache results.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <returns>The number of rows affected.</returns>

        public int ExecuteNonQuery(DbCommand command)
        {
            return DoExecuteNonQuery(command);
        }

        /// <summary>
        /// Executes a stored procedure or SQL statement that does not return data, using the provided parameter values, within the given transaction.
        /// This method is useful when updating a database without using a <see cref="DataSet"/> to cache results.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {

            return DoExecuteNonQuery(command, transaction);
        }

        /// <summary>
        /// Executes a stored procedure or SQL statement that does not return data.  This method opens and closes its own connection.
        /// This method is useful when updating a database without using a <see cref="DataSet"/> to cache results.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteNonQuery(command);

        }

        /// <summary>
        /// Executes a stored procedure or SQL statement that does not return data, within the given transaction.
        /// This method is useful when updating a database without using a <see cref="DataSet"/> to cache results.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText, DbTransaction transaction)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteNonQuery(command, transaction);
        }



        /// <summary>
        /// Executes the stored procedure or SQL statement using
        /// the supplied <paramref name="command"/>. No
        /// <see cref="DbTransaction"/> will be used.
        /// </summary>
        /// <param name="command">
        /// The <see cref="IDbCommand"/> to execute the query.
        /// </param>
        /// <returns>
        /// The number of rows affected.
        /// </returns>

        protected virtual int DoExecuteNonQuery(DbCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");

            int result;
            DbConnection conn = null;
            try
            {
                // conn is assigned inside the using header so the catch block can still see it.
                // The using block disposes it on both the success path and the failure path.
                using (conn = OpenConnection())
                {
                    PrepareCommand(command, conn);
                    result = command.ExecuteNonQuery();
                    // Only successful executions are logged on this path.
                    CreateLog(command);
                }
                // result was captured before the using block ended, so it is returned after the
                // connection is already disposed.
                return result;
            }
            catch (Exception e)
            {
                // The helper returns the exception rather than throwing it, so "throw" here ends
                // the method on every path. The wrapped message adds the SQL text and the
                // parameter values.
                throw ThrowException(conn, command, e);
            }
        }

        /// <summary>
        /// Executes the stored procedure or SQL statement using
        /// the supplied <paramref name="command"/>. The given
        /// <paramref name="transaction"/> is used.
        /// </summary>
        /// <param name="command">
        /// The <see cref="IDbCommand"/> to execute the query.
        /// </param>
        /// <param name="transaction">
        /// The <see cref="IDbTransaction"/> to use.
        /// </param>
        /// <returns>
        /// The number of rows affected.
        /// </returns>

        protected virtual int DoExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (transaction == null) throw new ArgumentNullException("transaction");
            // The command takes the transaction's connection as well as the transaction. Nothing
            // here opens or closes that connection; it belongs to the caller.
            PrepareCommand(command, transaction);
            // Unlike the path without a transaction, logging happens before execution, so
            // statements that then fail are logged too. Exceptions propagate without wrapping.
            CreateLog(command);
            return command.ExecuteNonQuery();
        }
        #endregion        

        /// <summary>
        ///返回数据库链接
        /// </summary>
        /// <returns></returns>
        public DbConnection CreateConnection()
        {
            // The connection is returned unopened, with the connection string read at this moment.
            DbConnection conn=dbProviderFactory.CreateConnection();
            conn.ConnectionString= ConnectionString;
            return conn;
        }

        #region ExecuteScalar

        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="Object"/>
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results, or <see langword="null"/> if no value is returned.</returns>
        public object ExecuteScalar(DbCommand command)
        {
            return DoExecuteScalar(command);
        }
        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="Object"/>
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results, or <see langword="null"/> if no value is returned.</returns>
        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            return DoExecuteScalar(command, transaction);
        }


        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="Object"/>
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results, or <see langword="null"/> if no value is returned.</returns>
        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteScalar(command);

        }
        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="Object"/>
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results, or <see langword="null"/> if no value is returned.</returns>
        public object ExecuteScalar(CommandType commandType, string commandText, DbTransaction transaction)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteScalar(command, transaction);
        }

        /// <summary>
        /// Executes the stored procedure or SQL statement using the supplied <paramref name="command"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to use to execute the query.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results.</returns>

        protected virtual object DoExecuteScalar(DbCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");
            object result = null;
            DbConnection conn = null;
            try
            {
                using (conn = OpenConnection())
                {
                    PrepareCommand(command, conn);
                    result = command.ExecuteScalar();
                    CreateLog(command);
                }
                return result;
            }
            catch (Exception ex)
            {
                // The rethrown message includes source, message and SQL text but no parameter
                // values, unlike the other wrapped paths.
                if (conn != null) conn.Close();
                // 增加 SQL 语句
                throw new Exception("Source:" + ex.Source + " Message:" + ex.Message + " Sql:" + command.CommandText);
            }
        }

        /// <summary>
        /// Executes the stored procedure or SQL statement using the supplied <paramref name="command"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to use to execute the query.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> to use.</param>
        /// <returns>An <see cref="Object"/> containing the value in the
        /// first column of the first row of the results.</returns>
        protected virtual object DoExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (transaction == null) throw new ArgumentNullException("transaction");
            PrepareCommand(command, transaction);
            CreateLog(command);
            return command.ExecuteScalar();
        }
        #endregion

        #region ExecuteReader

        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>

        public DbDataReader ExecuteReader(DbCommand command)
        {
            // CloseConnection ties the connection's lifetime to the reader. Closing or disposing
            // the returned reader is what releases the connection.
            return DoExecuteReader(command, CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>
        public DbDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            return DoExecuteReader(command, transaction);
        }

        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>
        public DbDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteReader(command);

        }

        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>
        public DbDataReader ExecuteReader(CommandType commandType, string commandText, DbTransaction transaction)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteReader(command, transaction);
        }

        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="commandBehavior">The <see cref="CommandBehavior"/> to use when executing the command.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>

        protected virtual DbDataReader DoExecuteReader(DbCommand command, CommandBehavior commandBehavior)
        {
            if (command == null) throw new ArgumentNullException("command");
            DbDataReader result = null;
            DbConnection conn = null;
            try
            {
                // No using block here, because the reader needs the connection to stay open after
                // this method returns. It is closed only on failure.
                conn = OpenConnection();
                PrepareCommand(command, conn);
                result = command.ExecuteReader(commandBehavior);
            }
            catch (Exception ex)
            {
                if (conn != null) conn.Close();
                // 增加 SQL 语句
                throw new Exception("Source:" + ex.Source + " Message:" + ex.Message + " Sql:" + command.CommandText);
            }
            // Logging runs after the reader is obtained and outside the try, so a failure while
            // logging does not close the connection behind the reader.
            CreateLog(command);
            return result;
        }

        /// <summary>
        /// Executes the <paramref name="command"/> and returns the results as an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="IDataReader"/> object.</returns>

        protected virtual DbDataReader DoExecuteReader(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (transaction == null) throw new ArgumentNullException("transaction");
            PrepareCommand(command, transaction);
            CreateLog(command);
            // Default behaviour is used: closing this reader leaves the transaction's connection
            // open.
            return command.ExecuteReader();
        }
        #endregion

        #region ExecuteDataSet
        /// <overloads>Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.</overloads>
        /// <summary>
        /// Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <returns>A <see cref="DataSet"/> object that contains the results.</returns>

        public DataSet ExecuteDataSet(DbCommand command)
        {

            return DoExecuteDateSet(command);
        }

        /// <summary>
        /// Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>A <see cref="DataSet"/> object that contains the results.</returns>
        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {


            return DoExecuteDateSet(command, transaction);
        }

        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="DataSet"/>.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <returns>An <see cref="DataSet"/> object.</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteDataSet(command);

        }

        /// <summary>
        /// Executes the <paramref name="commandText"/> and returns the results as an <see cref="DataSet"/>.
        /// </summary>
        /// <param name="commandType">The <see cref="CommandType"/> to perform.</param>
        /// <param name="commandText">The name of the SQL programmability object or statement to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>An <see cref="DataSet"/> object.</returns>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, DbTransaction transaction)
        {
            DbCommand command = CreateCommand(commandType, commandText);
            return ExecuteDataSet(command, transaction);
        }

        /// <overloads>Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.</overloads>
        /// <summary>
        /// Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <returns>A <see cref="DataSet"/> object that contains the results.</returns>

        protected virtual DataSet DoExecuteDateSet(DbCommand command)
        {
            // The DataSet is created before the try, so an empty result still returns an empty
            // DataSet rather than null.
            if (command == null) throw new ArgumentNullException("command");
            DataSet ds = new DataSet();
            DbConnection conn = null;
            try
            {
                // The connection is not opened here. DbDataAdapter.Fill opens a closed connection
                // and closes it again when done. conn is assigned in the using header so the catch
                // block can reach it.
                using (conn = CreateConnection())
                {
                    PrepareCommand(command, conn);
                    DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();
                    adapter.SelectCommand = command;
                    adapter.Fill(ds);
                }
                // Logging happens only after a successful fill, once the connection has been
                // disposed.
                CreateLog(command);
                return ds;
            }
            catch (Exception e)
            {

                throw ThrowException(conn, command, e);
            }
        }

        /// <summary>
        /// Executes the stored procedure or SQL statement and returns the results as a <see cref="DataSet"/>.
        /// </summary>
        /// <param name="command">The <see cref="IDbCommand"/> to execute.</param>
        /// <param name="transaction">The <see cref="IDbTransaction"/> under which to execute.</param>
        /// <returns>A <see cref="DataSet"/> object that contains the results.</returns>

        protected virtual DataSet DoExecuteDateSet(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (transaction == null) throw new ArgumentNullException("transactionn");

            DataSet ds = new DataSet();

            try
            {
                PrepareCommand(command, transaction);
                DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(ds);
                CreateLog(command);
                return ds;
            }
            catch (Exception ex)
            {
                // No connection is passed, so a failure leaves the transaction's connection open
                // for the caller to roll back.
                throw ThrowException(null, command, ex);
            }
        }
        #endregion

        #region PrepareCommand
        /// <summary>
        /// Assigns a connection to a DbCommand
        /// </summary>
        /// <param name="command">The command to prepare.</param>
        /// <param name="connection">The connection the command runs on.</param>
        protected static void PrepareCommand(DbCommand command, DbConnection connection)
        {
            if (command == null) throw new ArgumentNullException("commmand");
            if (connection == null) throw new ArgumentNullException("connection");

            command.Connection = connection;

        }

        protected static void PrepareCommand(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("commmand");
            if (transaction == null) throw new ArgumentNullException("transaction");

            // If the transaction's Connection is null, the inner call throws ArgumentNullException
            // naming "connection".
            PrepareCommand(command, transaction.Connection);
            // The transaction is set after the connection, and both come from the same transaction
            // object, so they stay consistent.
            command.Transaction = transaction;
        }

        /// <summary>
        /// 创建一个DataCommand
        /// </summary>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <returns></returns>

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            // A null text throws, but an empty text passes through to the command unchanged.
            if (commandText == null) throw new ArgumentNullException("commandText");
            DbCommand cmd = dbProviderFactory.CreateCommand();

            if (commandType != CommandType.TableDirect)
            {
                cmd.CommandType = commandType;
                cmd.CommandText = commandText;

            }
            else
            {
                // TableDirect is never sent to the provider. The name is placed after "select *
                // from " as written and run as Text, so it has to read as a valid FROM target in
                // the provider's SQL.
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "select * from " + commandText;
            }
            return cmd;
        }
        #endregion

        #region Parameters
        /// <summary>
        /// 添加参数到DbCommand
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        /// <param name="direction"></param>
        /// <param name="nullable"></param>
        /// <param name="sourceColumn"></param>
        /// <param name="sourceVersion"></param>
        /// <param name="value"></param>
        public virtual void AddParameter(DbCommand command,
                             string name,
                             int dbType,
                             int size,
                             ParameterDirection direction,
                             bool nullable,
                             string sourceColumn,
                             DataRowVersion sourceVersion,
                             object value)
        {
            DbParameter parameter = CreateParameter(name,
                                                   dbType,
                                                   size,
                                                   direction,
                                                   nullable,
                                                   sourceColumn,
                                                   sourceVersion,
                                                   value);
            command.Parameters.Add(parameter);
        }
        /// <summary>
        /// 添加传出参数到DbCommand
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        public void AddOutParameter(DbCommand command, string name, int dbType, int size)
        {
            // Output parameters are marked nullable and start as DBNull.Value.
            AddParameter(command, name,
                         dbType, size, ParameterDirection.Output, true,
                         string.Empty,
                         DataRowVersion.Default,
                         null);
        }
        /// <summary>
        /// 通过参数名称获取传出参数返回的值
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public object GetParameterValue(DbCommand command, string parameterName)
        {
            // The lookup goes through CreateParameterName, the same transform applied when the
            // parameter was added, so callers pass the bare name they used in AddOutParameter.
            return command.Parameters[CreateParameterName(parameterName)].Value;
        }

        /// <summary>
        /// 添加Input参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        public void AddInParameter(DbCommand command, string name, int dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input,
                         false,
                         string.Empty,
                         DataRowVersion.Default,
                         value);
        }

        /// <summary>
        /// 添加Input参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        /// <param name="sourceColumn"></param>
        /// <param name="sourceVersion"></param>
        public void AddInParameter(DbCommand command,
                                 string name,
                                 int dbType,
                                 object value,
                                 string sourceColumn,
                                 DataRowVersion sourceVersion)
        {
            AddParameter(command, name,
                         dbType, 0, ParameterDirection.Input,
                         false, sourceColumn, sourceVersion,
                         value);
        }

        /// <summary>
        /// 添加Input参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        /// <param name="nullable"></param>
        public void AddInParameter(DbCommand command, string name, int dbType,
                                    object value,
                                    bool nullable)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input,
                         nullable,
                         string.Empty,
                         DataRowVersion.Default,
                         value);
        }

        /// <summary>
        /// 添加Input参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        /// <param name="nullable"></param>
        /// <param name="sourceColumn"></param>
        /// <param name="sourceVersion"></param>
        public void AddInParameter(DbCommand command,
                                   string name, int dbType,
                                   object value,
                                   bool nullable,
                                   string sourceColumn,
                                   DataRowVersion sourceVersion)
        {
            AddParameter(command, name, dbType, 0,
                         ParameterDirection.Input,
                         nullable,
                         sourceColumn,
                         sourceVersion,
                         value);
        }

        /// <summary>
        /// 添加返回参数对象
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        public void AddReturnParameter(DbCommand command, string name, int dbType,
                                          int size)
        {
            // Return-value parameters are nullable and start as DBNull.Value. A size of 0 leaves
            // the size to the provider.
            AddParameter(command, name, dbType, size, ParameterDirection.ReturnValue,
                        true, string.Empty,
                        DataRowVersion.Default,
                        null);
        }

        /// <summary>
        /// 添加返回参数对象
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        public void AddReturnParameter(DbCommand command, string name, int dbType)
        {
            AddReturnParameter(command, name, dbType, 0);
        }

        protected DbParameter CreateParameter(string name, int dbType, int size,
                                              ParameterDirection direction,
                                              bool nullable,
                                              string sourceColumn,
                                              DataRowVersion sourceVersion,
                                              object value)
        {
            DbParameter param = CreateParameter(name);
            ConfigureParameter(param, dbType, size, direction, nullable, sourceColumn, sourceVersion, value);

            return param;
        }

        /// <summary>
        /// 创建DbParameter
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected DbParameter CreateParameter(string name)
        {
            DbParameter param = dbProviderFactory.CreateParameter();
            // Every parameter name passes through CreateParameterName, keeping the stored names
            // consistent with GetParameterValue.
            param.ParameterName = CreateParameterName(name);
            return param;
        }

        /// <summary>
        /// 返回参数名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string CreateParameterName(string name)
        {
            // The name is returned unchanged here. A subclass that adds a provider prefix changes
            // both creation and lookup, because both call this method.
            return name;
        }

        protected virtual void ConfigureParameter(DbParameter param, int dbType, int size,
                                                  ParameterDirection direction,
                                                  bool nullable,
                                                  string sourceColumn,
                                                  DataRowVersion sourceVersion,
                                                  object value)
        {
            // The int is cast straight to DbType, so unless a subclass overrides this method,
            // callers must pass DbType values. GetDbType produces such values.
            param.DbType = (DbType)dbType;
            // The input overloads pass size 0, which leaves the size to the provider to infer from
            // the value.
            param.Size = size;
            // Null becomes DBNull.Value, so parameters built here always carry a non-null Value.
            param.Value = value == null ? DBNull.Value : value;
            param.Direction = direction;
            param.IsNullable = nullable;
            param.SourceColumn = sourceColumn;
            param.SourceVersion = sourceVersion;
        }
        #endregion

        #region Convert File
        /// <summary>
        /// 将C#类型转化为数据字段类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual int GetDbType(Type type)
        {
            // The mapping goes through TypeCode. For example, typeof(int) gives TypeCode.Int32,
            // then DbType.Int32, returned as 11. Guid, byte[], TimeSpan and nullable types all
            // have TypeCode.Object and come out as DbType.Object.
            System.Data.DbType dbType = System.Web.UI.WebControls.Parameter.ConvertTypeCodeToDbType(System.Type.GetTypeCode(type));
            return (int)dbType;
        }
        #endregion

        #region CreatePagerSql
        /// <summary>
        /// 根据数据库不同创建不同分页SQL
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        [Obsolete("请使用CreatePagerSql(string sql, int startRowIndex, int pageSize, string sortExpress)方法代替该方法")]
        public virtual string createPagerSql(string sql, int startRowIndex, int pageSize, string sortExpress)
        {
            // Returns the SQL unchanged; the paging arguments have no effect here.
            return sql;
        }
        #endregion

        #region CreatePageSql
        /// <summary>
        /// 生成分页查询SQL
        /// </summary>
        /// <param name="tableViewOrSql"></param>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortExpress"></param>
        /// <param name="isSql"></param>
        /// <returns></returns>
        [Obsolete("请使用CreatePagerSql(string sql, int startRowIndex, int pageSize, string sortExpress)方法代替该方法")]
        public virtual string CreatePageSql(string tableViewOrSql,
                                            string fields,
                                            int startRowIndex,
                                            int pageSize,
                                            string sortExpress,
                                            bool isSql)
        {
            // Returns the first argument unchanged, whether or not isSql is set.
            return tableViewOrSql;
        }

        /// <summary>
        /// 创建分页语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual string CreatePagerSql(string sql, int startRowIndex, int pageSize, string sortExpress)
        {
            // The base version applies no paging: startRowIndex, pageSize and sortExpress are
            // ignored and the SQL is returned as given. Provider subclasses supply real paging.
            return sql;
        }

        #endregion
        #region GetBaseQuerySql

        /// <summary>
        /// 获取实体模型的基本查询语句
        /// </summary>
        /// <param name="entity">实体类型</param>
        /// <returns></returns>
        public virtual string GetBaseQuerySql(Architecture2.Model.BaseEntity entity)
        {
            // Builds "SELECT * FROM (SELECT <fields> FROM <source> T <joins>) S". For example:
            // table USERS, direct map {Id: USER_ID}, and one reference with alias R0, keyed
            // T.DEPT_ID=R0.ID and showing "Name as DeptName", give "SELECT * FROM (SELECT
            // T.USER_ID AS Id,R0.DEPT_NAME AS DEPTNAME FROM USERS T <mode> DEPT R0 ON
            // T.DEPT_ID=R0.ID ) S".
            if (string.IsNullOrEmpty(entity.BaseQuerySql))
            {
                string sql = string.Empty;
                string table = string.Empty;

                List<string> fieldSegs = new List<string>();

                foreach (KeyValuePair<string, string> kv in entity.DirectPropertieColumnsMap)
                {
                    fieldSegs.Add("T." + kv.Value + " AS " + kv.Key);
                }
                //数据表表名称
                string tableName = string.Empty;
                // The source is picked by priority: Sql, then View, then Table. Sql is
                // parenthesised so it can stand as a derived table. If all three are empty, the
                // FROM clause is just " T".
                if (!string.IsNullOrEmpty(entity.Sql))
                {
                    tableName = "(" + entity.Sql + ")";
                }
                else if (!string.IsNullOrEmpty(entity.View))
                {
                    tableName = entity.View;
                }
                else if (!string.IsNullOrEmpty(entity.Table))
                {
                    tableName = entity.Table;
                }
                table = tableName + " T";
                int refIndex = 0;
                foreach (Architecture2.EntityXML.PropertyNode node in entity.RefProertyNodes)
                {
                    Water.Architecture2.Model.EntityMapping em = Water.Architecture2.EntityXML.EntityMappingContainer.Get(node.RefEntity);

                    string refTable = string.Empty;
                    if (!string.IsNullOrEmpty(em.Sql))
                    {
                        refTable = "(" + em.Sql + ")";
                    }
                    else if (!string.IsNullOrEmpty(em.View))
                    {
                        refTable = em.View;
                    }
                    else if (!string.IsNullOrEmpty(em.Table))
                    {
                        refTable = em.Table;
                    }
                    // Reference aliases are R0, R1, ... in the order of RefProertyNodes.
                    // Reordering the nodes renames the aliases.
                    string refAlias = "R" + refIndex++;
                    // Both property names are upper-cased before the lookup, so the
                    // PropertieColumnsMap keys have to be in upper case for these lookups to find
                    // them.
                    string localColumn = entity.PropertieColumnsMap[node.Property.ToUpper()];
                    string foreignColumn = em.PropertieColumnsMap[node.RefProperty.ToUpper()];
                    // A cross join has no key columns, so only the other modes get an ON clause
                    // joining T's local column to the reference's foreign column.
                    if (Architecture2.EntityXML.RefMode.CrossJoin != node.RefMode)
                    {
                        table = table + " " + Architecture2.EntityXML.RefModeConvert.ToRefModeString(node.RefMode) + " " + refTable + " " + refAlias +
                            " ON T." + localColumn + "=" + refAlias + "." + foreignColumn + " ";
                    }
                    else
                    {
                        table = table + " " + Architecture2.EntityXML.RefModeConvert.ToRefModeString(node.RefMode) + " " + refTable + " " + refAlias + " ";
                    }

                    // Commas separate the display entries, and empty entries such as the one from
                    // a trailing comma are dropped.
                    string[] refDisPlaySegs = node.RefDisplayProperty.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string refDisPlay in refDisPlaySegs)
                    {
                        // The whole entry is upper-cased before splitting. This lets " AS " match
                        // however it was typed, and the alias always comes out in upper case:
                        // "Name as DeptName" gives the column DEPTNAME.
                        string refDisPlayUp = refDisPlay.ToUpper();
                        string[] pair = refDisPlayUp.Split(new string[] { " AS " }, StringSplitOptions.RemoveEmptyEntries);
                        int pairLen = pair.Length;
                        if (pairLen > 0)
                        {
                            string proName = pair[0].Trim();
                            string refProName = em.PropertieColumnsMap[proName];
                            string aliasName = string.Empty;
                            if (pairLen > 1)
                                aliasName = pair[1].Trim();
                            else
                                aliasName = proName;

                            fieldSegs.Add(refAlias + "." + refProName + " AS " + aliasName);
                        }
                    }

                }
                sql = "SELECT " + string.Join(",", fieldSegs.ToArray()) + " FROM " + table;

                // The outer wrap turns the column aliases into real columns of S. Conditions and
                // sort expressions added after this can then name them, which the inner SELECT's
                // own WHERE could not.
                sql = "SELECT * FROM (" + sql + ") S";
                // The finished SQL is stored on the mapping found under the entity's full type
                // name. It is rebuilt only while entity.BaseQuerySql is empty. The method returns
                // entity.BaseQuerySql, not the local sql.
                Water.Architecture2.Model.EntityMapping entityMapping = Water.Architecture2.EntityXML.EntityMappingContainer.Get(entity.GetType().ToString());
                entityMapping.BaseQuerySql = sql;
            }
            return entity.BaseQuerySql;
        }

        #endregion
        /// <summary>
        /// 将操作符转换为SQL操作符
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>

        public virtual string ToDbOpertrator(Architecture2.IDAL.OperatorType op)
        {
            string opStr = string.Empty;
            switch (op)
            {
                case Architecture2.IDAL.OperatorType.Equals:
                    opStr = "=";
                    break;
                case Architecture2.IDAL.OperatorType.NotEquals:
                    opStr = "<>";
                    break;
                case Architecture2.IDAL.OperatorType.Lesser:
                    opStr = "<";
                    break;
                case Architecture2.IDAL.OperatorType.LesserOrEauals:
                    opStr = "<=";
                    break;
                case Architecture2.IDAL.OperatorType.Greater:
                    opStr = ">";
                    break;
                case Architecture2.IDAL.OperatorType.GreaterOrEquals:
                    opStr = ">=";
                    break;
                case Architecture2.IDAL.OperatorType.Like:
                    opStr = "LIKE";
                    break;
                case Architecture2.IDAL.OperatorType.NotLike:
                    opStr = "NOT LIKE";
                    break;
                // The null tests take no right-hand operand, so nothing should follow them in the
                // condition.
                case Architecture2.IDAL.OperatorType.IsNull:
                    opStr = "IS NULL";
                    break;
                case Architecture2.IDAL.OperatorType.IsNotNull:
                    opStr = "IS NOT NULL";
                    break;
                // Only the keyword is produced; the parenthesised value list has to come from the
                // caller.
                case Architecture2.IDAL.OperatorType.In:
                    opStr = "IN";
                    break;
                case Architecture2.IDAL.OperatorType.NotIn:
                    opStr = "NOT IN";
                    break;
                // Any operator not listed falls back to equality.
                default:
                    opStr = "=";
                    break;
            }
            return opStr;
        }

        #region Create Connection Log

        /// <summary>
        /// 连接日志
        /// </summary>
        protected void CreateLog(DbCommand comm)
        {
            // Nothing is built or written unless DatabaseGlobalSetting.ShowSql is on.
            if (DatabaseGlobalSetting.ShowSql)
            {
                StringBuilder sbInfo = new StringBuilder();
                // A typical line is "SQL:select ... from X   PARAMETERS:[@a=1,@b=2]". The
                // parameter block is omitted when the command has none.
                string sqlText = "SQL:" + comm.CommandText;
                int parametersL = comm.Parameters.Count;
                if (parametersL > 0)
                {
                    sbInfo.Append("   PARAMETERS:[");
                    int index = 0;
                    foreach (System.Data.Common.DbParameter item in comm.Parameters)
                    {
                        index++;
                        // The comma goes after every parameter except the last, so the list has no
                        // trailing separator.
                        if (index != parametersL)
                            sbInfo.Append(item.ParameterName + "=" + item.Value.ToString() + ",");
                        else
                            sbInfo.Append(item.ParameterName + "=" + item.Value.ToString());
                    }
                    sbInfo.Append("]");

                }
                log.Info(sqlText + sbInfo.ToString());
            }
        }
        private static Exception ThrowException(DbConnection connection, DbCommand comm, Exception ex)
        {
            if (connection != null) connection.Close();
            StringBuilder sbInfo = new StringBuilder();


            int parametersL = comm.Parameters.Count;
            // With no parameters, the message ends right after the SQL text.
            if (parametersL > 0)
            {
                sbInfo.Append("PARAMETERS:[");
                int index = 0;
                foreach (DbParameter item in comm.Parameters)
                {
                    index++;
                    if (index != parametersL)
                        sbInfo.Append(item.ParameterName + "=" + item.Value.ToString() + ",");
                    else
                        sbInfo.Append(item.ParameterName + "=" + item.Value.ToString());
                }
                sbInfo.Append("]");

            }
            // 增加 SQL 语句
            return new Exception("Source:" + ex.Source + " Message:" + ex.Message + " Sql:" + comm.CommandText + sbInfo.ToString());

        }
        #endregion      

        #region CreateMatrixSql

        /// <summary>
        /// 创建矩阵报表sql语句
        /// </summary>
        /// <param name="sql">数据库执行的sql</param>        
        /// <param name="matrixColumnField">矩阵列的字段(例如:[A1,A2])</param>
        /// <param name="groupField">分组的列(例如:[a1,a2])</param>
        /// <param name="valueField">值列</param>
        /// <param name="summaryType">统计方式</param>
        /// <param name="matrixColumns">矩阵列</param>
        /// <returns></returns>
        public virtual string CreateMatrixSql(string sql, string matrixColumnField, string groupField, string valueField, Web.Controls.SummaryType summaryType, DataView matrixColumns)
        {
            string retSql = string.Empty;
            string matrixColumnsSql = string.Empty;
            StringBuilder sbMatrixColumns = new StringBuilder();
            string summaryFun = string.Empty;
            switch (summaryType)
            {
                case Web.Controls.SummaryType.Sum:
                    summaryFun = "sum(";
                    break;
                case Web.Controls.SummaryType.Average:
                    summaryFun = "avg(";
                    break;
                case Web.Controls.SummaryType.Count:
                    summaryFun = "count(";
                    break;
                case Web.Controls.SummaryType.Max:
                    summaryFun = "max(";
                    break;
                case Web.Controls.SummaryType.Min:
                    summaryFun = "min(";
                    break;
            }

            // This walks matrixColumns.Table.Rows, the underlying table, so any filter or sort on
            // the DataView does not change the columns produced. Each row's first column gives one
            // pivot column.
            foreach (DataRow row in matrixColumns.Table.Rows)
            {
                // Only the part before the first comma is used: "A1,A2" gives A1. The field list
                // has to contain a comma, or IndexOf returns -1 and Substring throws.
                string matriColumn = matrixColumnField.Substring(0, matrixColumnField.IndexOf(","));
                string matrixColumnValue = row[0].ToString();
                string matrisSql = string.Empty;
                // A quote in the value is doubled in the column alias.
                string matrixColumnAlias = matrixColumnValue.Replace("\"", "\"\"");
                if (matrixColumnValue != "null")
                {
                    // With Sum, the first row's value X and value field AMT, this yields
                    // ",sum(CASE A1 WHEN  @MATRIXCOLUMN0 THEN AMT END ) AS \"X\"". summaryFun
                    // already carries the opening parenthesis that the ") " here closes. The value
                    // itself goes in as the parameter that AddMatrixParameters adds.
                    matrisSql = ",{0}CASE {1} WHEN  {2} THEN {3} END ) AS \"{4}\"";
                    matrisSql = string.Format(matrisSql, summaryFun, matriColumn, CreateParameterName("MATRIXCOLUMN" + matrixColumns.Table.Rows.IndexOf(row)), valueField, matrixColumnAlias);
                }
                else
                {
                    matrisSql = ",{0}CASE {1} WHEN  {2} THEN {3} END ) AS \"{4}\"";
                    matrisSql = string.Format(matrisSql, summaryFun, matriColumn, matrixColumnValue, valueField, matrixColumnAlias.ToUpper());
                }

                sbMatrixColumns.Append(matrisSql);
            }
            matrixColumnsSql = sbMatrixColumns.ToString();
            // groupField appears in both the select list and GROUP BY. For example, "a1,a2" gives
            // "SELECT a1,a2,sum(...) AS \"X\" FROM (<sql>) M GROUP BY a1,a2".
            retSql = "SELECT {0}{1} FROM ({2}) M GROUP BY {0}";
            retSql = string.Format(retSql, groupField, matrixColumnsSql, sql);
            return retSql;
        }

        /// <summary>
        /// 添加矩阵列的参数：每行第一列的值，按 CreateMatrixSql 写下的参数名
        /// </summary>
        /// <param name="command">执行 CreateMatrixSql 语句的命令</param>
        /// <param name="matrixColumns">矩阵列</param>
        public virtual void AddMatrixParameters(DbCommand command, DataView matrixColumns)
        {
            foreach (DataRow row in matrixColumns.Table.Rows)
            {
                AddInParameter(command, "MATRIXCOLUMN" + matrixColumns.Table.Rows.IndexOf(row), GetDbType(typeof(string)), row[0].ToString());
            }
        }

        #endregion
    }

}
