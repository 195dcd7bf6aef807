/*
 * Provides a generic data-access base for an entity type T. It builds SQL text from one shared
 * template instance of T, which supplies the table, the property-to-column map, property types,
 * primary key, default order and flags, and runs that SQL through the Database object returned by
 * GetDataBase. Callers pass conditions either as a Hashtable of name/value equality pairs or as
 * WhereFields. A private Create*WhereClause helper turns them into WHERE text with parameter
 * placeholders, and the matching Create*DbParameter helper must then be run on the command built
 * from that text, with the same collection, so the placeholders get their values. Reads wrap the
 * provider's base query for T with WHERE, ORDER BY, paging or matrix SQL, then map rows back to T
 * by reflection or return DataSets and readers. Insert, Update and Delete write straight to the
 * entity's table and throw when the entity is query-only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Data.Common;
using Water.DA;
using Water.Web.Controls;
using Water.Web.Prompt;
using Water.Architecture2.IDAL;
using Water.Architecture2.Model;
using Water.Resources.Globalize;

namespace Water.Architecture2.DAL
{
    /// <summary>
    /// 数据基类
    /// </summary>
    public abstract class BaseDAL<T> : IBaseDAL<T> where T : BaseEntity, new()
    {
        /// <summary>
        /// 别名变量
        /// </summary>
        private const string ALIAS = "T";

        /// <summary>
        /// 实体类静态变量
        /// </summary>
        private static T entity = new T();

        /// <summary>
        /// 数据库服务器变量名
        /// </summary>
        private string ConnectionStringName
        {
            get
            {
                // The name is read from the static template entity, so every instance of this DAL
                // for the same T targets the same connection.
                return entity.ConnectionStringName;
            }
        }

        /// <summary>
        /// 根据配置获取数据库服务器
        /// </summary>
        /// <returns></returns>
        public virtual Database GetDataBase()
        {
            // A new Database object is created on every call. Each public method calls this once
            // and uses that one object both to build its SQL, including placeholder names, and to
            // run it.
            Database db;
            // A null or empty connection name falls back to the factory's default database; any
            // other value selects the named connection.
            if (string.IsNullOrEmpty(ConnectionStringName))
            {
                db = DatabaseFactory.CreateDatabase();
            }
            else
            {
                db = DatabaseFactory.CreateDatabase(ConnectionStringName);
            }
            return db;
        }

        /// <summary>
        /// 获取属性对应的数据库字段名
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string GetColumnName(string propertyName)
        {
            // The property name is upper-cased before the lookup, so "name" and "NAME" find the
            // same column, and only upper-case keys in the map can ever match.
            String dbColumnName = string.Empty;
            if (entity.PropertieColumnsMap.ContainsKey(propertyName.ToUpper()))
            {
                dbColumnName = entity.PropertieColumnsMap[propertyName.ToUpper()];
            }
            else
            {
                // An unknown property throws instead of being skipped, so a misspelled condition,
                // insert or update key stops the call before any SQL is sent.
                throw new Exception(String.Format(ExceptionResource.ExceptionEntityAssemblyNotFound, entity.GetType().ToString(), propertyName));
            }
            return dbColumnName;
        }
        #region 方法

        /// <summary>
        /// 生成全条件Where子句
        /// </summary>
        /// <returns></returns>
        private string CreateAnyWhereClause(WhereFields w_fields, Database db, bool isQueryWhere)
        {
            // A null or empty collection returns "" and callers test for "" to decide whether to
            // write WHERE at all. Otherwise each field becomes one term ending in " AND".
            string whereClause = "";
            if (w_fields != null && w_fields.Count != 0)
            {
                StringBuilder whereClauseSb = new StringBuilder();

                foreach (WhereField w_field in w_fields)
                {
                    // The upper-cased name is used twice: as the column reference in query mode,
                    // and as the input to the provider's placeholder name.
                    string fieldName = w_field.Name.ToUpper();
                    // isQueryWhere picks the naming. Queries run against the provider's base query
                    // and use the upper-cased property name as it stands. Delete and Update run
                    // against entity.Table and need the mapped column from GetColumnName, which
                    // throws for unknown names.
                    string fieldWhere = isQueryWhere ? fieldName : GetColumnName(fieldName);
                    object fieldValue = w_field.Value;

                    // Case-insensitive fields wrap the column in upper(), and CreateAnyDbParameter
                    // upper-cases the value to match, so both sides are compared in upper case.
                    if (w_field.IgnoreCase)
                    {
                        fieldWhere = "upper(" + fieldWhere + ")";
                    }

                    // A field without an operator adds its own WhereClause text exactly as stored,
                    // with no placeholder written here by this method.
                    if (w_field.IsOperator)
                    {
                        // The operator text and the placeholder format both come from the
                        // provider. For a field NAME with Equals the term reads " NAME <operator
                        // text> <placeholder for NAME> AND".
                        string op = db.ToDbOpertrator(w_field.Operator);
                        string paraName = db.CreateParameterName(fieldName);

                        // In and NotIn wrap the placeholder in parentheses. IsNull and IsNotNull
                        // need no value, so their format string has no slot for it and the
                        // placeholder is left out. Every other operator puts the placeholder after
                        // the operator.
                        if (OperatorType.In == w_field.Operator || OperatorType.NotIn == w_field.Operator)
                            whereClauseSb.Append(string.Format(" {0} {1} ({2}) AND", fieldWhere, op, paraName));
                        else if (OperatorType.IsNull == w_field.Operator || OperatorType.IsNotNull == w_field.Operator)
                            whereClauseSb.Append(string.Format(" {0} {1} AND", fieldWhere, op, paraName));
                        else
                            whereClauseSb.Append(string.Format(" {0} {1} {2} AND", fieldWhere, op, paraName));
                    }
                    else
                        whereClauseSb.Append(string.Format(" {0} AND", w_field.WhereClause));
                }
                
                whereClause = whereClauseSb.ToString();
                // Every term ends in " AND", and cutting the last three characters removes the
                // final AND. For example, " A = p1 AND B = p2 AND" becomes " A = p1 AND B = p2 ",
                // with a trailing space that does no harm.
                whereClause = whereClause.Substring(0, whereClause.Length - 3);
                return whereClause;
            }
            else
            {
                return whereClause;
            }
        }

        /// <summary>
        /// 生成全条件Where子句
        /// </summary>
        /// <returns></returns>
        private string CreateAnyWhereClause(WhereFields w_fields, Database db)
        {
            // Defaults to table-column naming, which is what Delete and Update need because they
            // target entity.Table.
            return CreateAnyWhereClause(w_fields, db, false);
        }

        /// <summary>
        /// 生成全条件数据库参数
        /// </summary>
        /// <param name="w_fields"></param>
        /// <param name="db"></param>
        /// <param name="comm"></param>
        private static void CreateAnyDbParameter(WhereFields w_fields, Database db, DbCommand comm)
        {
            // Walks the same collection in the same order as CreateAnyWhereClause and adds one
            // input parameter per field, named by the field's Name. Callers must pass the same
            // WhereFields they used for the clause, or the SQL placeholders and the command's
            // parameters will not line up.
            if (w_fields != null && w_fields.Count != 0)
            {
                foreach (var w_field in w_fields)
                {
                    string propName = w_field.Name.ToUpper();
                    // The property type, not the value, decides the DbType through the provider's
                    // GetDbType. A null type falls back to string.
                    Type propType = entity.PropertiesType[propName];
                    propType = propType == null ? typeof(string) : propType;
                    object fieldValue = w_field.Value;

                    // This mirrors the upper() wrapping in the WHERE text. The value is converted
                    // with ToString, so it must not be null when IgnoreCase is set.
                    if (w_field.IgnoreCase)
                    {
                        fieldValue = fieldValue.ToString().ToUpper();
                    }

                    db.AddInParameter(comm, w_field.Name, db.GetDbType(propType), fieldValue);
                }
            }
        }

        /// <summary>
        /// 生成Where等于子句
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="isQueryWhere"></param>
        /// <returns></returns>
        private string CreateEqualsWhereClause(Hashtable fields, Database db, bool isQueryWhere)
        {
            // Each Hashtable entry becomes one " column = placeholder AND" term. Hashtable
            // enumeration order is not defined, so the order of terms can differ between calls.
            string whereClause = "";
            if (fields.Count != 0)
            {
                StringBuilder whereClauseSb = new StringBuilder();
                foreach (DictionaryEntry de in fields)
                {
                    // Raw keys are used only for a query on an entity flagged Subquery. Every
                    // other case maps the key to its table column, including queries on entities
                    // that are not subqueries, and that lookup throws for unknown keys.
                    string fieldName = isQueryWhere && entity.Subquery ? (string)de.Key : GetColumnName((string)de.Key);
                    // The placeholder is built from the key exactly as given, not upper-cased, and
                    // CreateEqualsDbParameter names the parameter from that same key.
                    whereClauseSb.Append(string.Format(" {0} = {1} AND"
                        , fieldName
                        , db.CreateParameterName(de.Key.ToString())));
                }
                whereClause = whereClauseSb.ToString();
                // Same trailing-AND trim as CreateAnyWhereClause: " ID = p AND" becomes " ID = p
                // ".
                whereClause = whereClause.Substring(0, whereClause.Length - 3);
                return whereClause;
            }
            else
            {
                return whereClause;
            }
        }

        /// <summary>
        /// 生成Where等于子句
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private string CreateEqualsWhereClause(Hashtable fields, Database db)
        {
            // Defaults to table-column naming for the UPDATE path.
            return CreateEqualsWhereClause(fields, db, false);
        }

        /// <summary>
        /// 生成Where等于数据库参数
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="db"></param>
        /// <param name="comm"></param>
        private static void CreateEqualsDbParameter(Hashtable fields, Database db, DbCommand comm)
        {
            // fields must be non-null. An empty table adds no parameters.
            if (fields.Count != 0)
            {
                foreach (DictionaryEntry de in fields)
                {
                    string key = ((string)de.Key).ToUpper();
                    // Strips one trailing underscore so that keys produced by Update still find
                    // their property type. For example, "NAME_", made for property NAME, looks up
                    // the type of NAME. The parameter itself keeps the underscored name, so it
                    // still matches the SET placeholder.
                    if (key.EndsWith("_")) key = key.Substring(0, key.Length - 1);

                    // A property with no recorded type falls back to string.
                    Type propType = entity.PropertiesType[key];
                    propType = propType == null ? typeof(string) : propType;

                    // The parameter is named by the key as given, the same key
                    // CreateEqualsWhereClause and Update used to build the placeholder.
                    db.AddInParameter(comm, (string)de.Key, db.GetDbType(propType), de.Value);
                }
            }
        }
        #endregion

        #region 统计
        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <returns></returns>
        public virtual bool IsExist(WhereFields whereFields)
        {
            Database db = GetDataBase();
            // Query naming applies here: conditions refer to names exposed by the base query, not
            // to raw table columns.
            string whereClause = CreateAnyWhereClause(whereFields, db, true);
            string sql = "";
            if (whereClause == "")
            {
                // The base query is wrapped as a derived table aliased Y, so COUNT(*) counts the
                // rows that query returns.
                sql = String.Format("SELECT COUNT(*) FROM ({0}) Y"
                    , db.GetBaseQuerySql(entity));
            }
            else
            {
                // With conditions, WHERE is placed inside the derived table, so rows are filtered
                // before they are counted.
                sql = String.Format("SELECT COUNT(*) FROM ({0} WHERE {1}) Y"
                    , db.GetBaseQuerySql(entity)
                    , whereClause);
            }
            DbCommand comm = db.CreateSqlCommand(sql);
            // Parameters are added after the command is created from the finished SQL, and they
            // come from the same WhereFields that built the clause.
            CreateAnyDbParameter(whereFields, db, comm);
            // Any count above zero means at least one row matched.
            return System.Convert.ToInt32(db.ExecuteScalar(comm)) > 0;
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual bool IsExist(Hashtable fields)
        {
            Database db = GetDataBase();
            // Same shape as the WhereFields overload, but with equality terms only. In query
            // naming, raw keys are used only when the entity is a Subquery, and otherwise keys are
            // mapped to table columns.
            string whereClause = CreateEqualsWhereClause(fields, db, true);
            string sql = "";
            if (whereClause == "")
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0}) Y"
                    , db.GetBaseQuerySql(entity));
            }
            else
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0} WHERE {1}) Y"
                    , db.GetBaseQuerySql(entity)
                    , whereClause);
            }
            DbCommand comm = db.CreateSqlCommand(sql);
            CreateEqualsDbParameter(fields, db, comm);
            return System.Convert.ToInt32(db.ExecuteScalar(comm)) > 0;
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public virtual bool IsExist(string fieldName, object fieldValue)
        {
            // Wraps the single name/value pair so the check goes through the Hashtable overload.
            Hashtable hash = new Hashtable();
            hash.Add(fieldName, fieldValue);
            return IsExist(hash);
        }

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual bool IsExist(int id)
        {
            string primaryKeys = entity.PrimaryKeys;
            // Only a single-column primary key is supported. An empty, null or comma-separated
            // PrimaryKeys string throws before any query runs.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "IsExist(int id)"));

            Hashtable fields = new Hashtable();
            // The key name is upper-cased to match the upper-cased maps used when the clause and
            // parameter are built.
            fields.Add(entity.PrimaryKeys.ToUpper(), id);
            return IsExist(fields);
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public virtual int GetMaxId()
        {
            string primaryKeys = entity.PrimaryKeys;
            // Same single-key guard as IsExist(int): a composite or missing primary key throws.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "GetMaxID"));

            Database db = GetDataBase();
            // Reads entity.Table directly rather than the provider's base query, so the maximum
            // covers the raw table.
            string sql = string.Format("SELECT MAX({0}) FROM {1}"
                , entity.PrimaryKeys
                , entity.Table);

            // An empty table gives NULL, and so 0.
            object maxId = db.ExecuteScalar(CommandType.Text, sql);
            return maxId == DBNull.Value ? 0 : System.Convert.ToInt32(maxId);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns></returns>
        public virtual int GetCount()
        {
            // Counts every row of the base query, with no conditions.
            Database db = GetDataBase();
            string sql = string.Format("SELECT COUNT(*) FROM ({0}) Y"
                , db.GetBaseQuerySql(entity));
            object objCount = db.ExecuteScalar(CommandType.Text, sql);
            int count;
            // The scalar is parsed from its string form. Anything that does not parse as an int
            // gives -1 instead of an exception.
            if (int.TryParse(objCount.ToString(), out  count))
                return count;
            return -1;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns></returns>
        public virtual int GetCount(Hashtable fields)
        {
            Database db = GetDataBase();
            // Same count, filtered by equality pairs. An empty table produces no clause, so every
            // row is counted.
            string whereClause = CreateEqualsWhereClause(fields, db, true);
            string sql = "";
            if (whereClause == "")
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0}) Y"
                    , db.GetBaseQuerySql(entity));
            }
            else
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0} WHERE {1}) Y"
                    , db.GetBaseQuerySql(entity)
                    , whereClause);
            }
            DbCommand comm = db.CreateSqlCommand(sql);
            CreateEqualsDbParameter(fields, db, comm);
            object objCount = db.ExecuteScalar(comm);
            int count;
            // As in GetCount(), a result that does not parse as an int is reported as -1.
            if (int.TryParse(objCount.ToString(), out  count))
                return count;
            return -1;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int GetCount(WhereFields whereFields)
        {
            Database db = GetDataBase();
            // A null or empty WhereFields produces no clause, so the whole base query is counted.
            string whereClause = CreateAnyWhereClause(whereFields, db, true);
            string sql = "";
            if (whereClause == "")
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0}) Y"
                    , db.GetBaseQuerySql(entity));
            }
            else
            {
                sql = String.Format("SELECT COUNT(*) FROM ({0} WHERE {1}) Y"
                    , db.GetBaseQuerySql(entity)
                    , whereClause);
            }
            DbCommand comm = db.CreateSqlCommand(sql);
            CreateAnyDbParameter(whereFields, db, comm);
            object objCount = db.ExecuteScalar(comm);
            int count;
            if (int.TryParse(objCount.ToString(), out  count))
                return count;
            return -1;
        }

        /// <summary>
        /// 获取记录矩阵总数
        /// </summary>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int GetMatrixCount(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns)
        {
            // Counts the rows of the SQL the provider's CreateMatrixSql builds over the filtered
            // base query, using the same steps as the unpaged matrix reader but without its sort.
            string sql = "";

            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                // WHERE is attached to the base query before that query is handed to
                // CreateMatrixSql, so conditions filter the source rows and not the matrix result.
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // matrixColumns goes into the matrix SQL, and the same view is given to
            // AddMatrixParameters below, so both see the same column set.
            string matrixQuerySql = db.CreateMatrixSql(baseQuerySql, matrixColumnField, groupField, valueField, summaryType, matrixColumns);
            sql = String.Format("SELECT COUNT(*) FROM ({0}) Y"
                , matrixQuerySql);
            DbCommand comm = db.CreateSqlCommand(sql);
            // Condition parameters are added first, then the matrix parameters, all on the one
            // command.
            CreateAnyDbParameter(whereFields, db, comm);
            db.AddMatrixParameters(comm, matrixColumns);
            object objCount = db.ExecuteScalar(comm);
            int count;
            if (int.TryParse(objCount.ToString(), out  count))
                return count;
            return -1;
        }
        #endregion

        #region 增删改
        /// <summary>
        /// 插入实体
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Insert(Hashtable fields, DbTransaction trans)
        {
            // Query-only entities reject writes with an exception rather than returning 0.
            if (!entity.QueryOnly)
            {
                Database db = GetDataBase();
                string cmdText = "";
                string fieldsText = "";
                string valuesText = "";
                int ret = 0;

                // An empty field table skips all SQL and returns 0, the initial value of ret.
                if (fields.Count != 0)
                {
                    StringBuilder fieldsTextSb = new StringBuilder();
                    StringBuilder valuesSb = new StringBuilder();
                    if (entity.AutoGenerators.Count != 0)
                    {
                        foreach (var item in entity.AutoGenerators)
                        {
                            fieldsTextSb.Append(string.Format("{0},", item.Key));
                            valuesSb.Append(string.Format("{0},", item.Value + ".nextval"));
                        }
                    }
                    // The first pass builds the column list and the placeholder list. Any field
                    // whose mapped column is in InsertIgnoreFields is left out of both.
                    foreach (DictionaryEntry de in fields)
                    {
                        string key = de.Key.ToString().ToUpper();
                        // Keys are upper-cased and mapped, so an unknown key throws before any SQL
                        // is built.
                        string colName = GetColumnName(key);
                        if (!entity.InsertIgnoreFields.Contains(colName))
                        {
                            fieldsTextSb.Append(string.Format("{0},", colName));
                            valuesSb.Append(string.Format("{0},", db.CreateParameterName(key)));
                        }
                    }
                    fieldsText = fieldsTextSb.ToString();
                    // Both lists end in a comma, which the Substring drops. For example,
                    // "ID,NAME," becomes "ID,NAME".
                    fieldsText = fieldsText.Substring(0, fieldsText.Length - 1);
                    valuesText = valuesSb.ToString();
                    valuesText = valuesText.Substring(0, valuesText.Length - 1);

                    //插入语句
                    cmdText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})"
                        , entity.Table
                        , fieldsText
                        , valuesText);
                    //创建命令
                    DbCommand comm = db.CreateSqlCommand(cmdText);
                    //添加参数
                    foreach (DictionaryEntry de in fields)
                    {
                        // The second pass repeats the first pass's upper-casing, mapping and
                        // ignore test, so parameters are added for exactly the placeholders
                        // written into VALUES. Changing one loop without the other breaks the
                        // statement.
                        string key = ((string)de.Key).ToUpper();
                        string colName = GetColumnName(key);
                        if (!entity.InsertIgnoreFields.Contains(colName))
                        {
                            // The type lookup uses the upper-cased key. A missing type falls back
                            // to string, as in CreateEqualsDbParameter.
                            Type propType = entity.PropertiesType[key];
                            propType = propType == null ? typeof(string) : propType;
                            db.AddInParameter(comm, (string)de.Key, db.GetDbType(propType), de.Value);
                        }
                    }

                    //执行插入
                    if (trans == null)
                        ret = db.ExecuteNonQuery(comm);
                    else
                        ret = db.ExecuteNonQuery(comm, trans);
                }
                // Returns the affected-row count from ExecuteNonQuery, or 0 when fields was empty.
                return ret;
            }
            else
            {
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Insert"));
            }
        }

        /// <summary>
        /// 插入实体
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Insert(Hashtable fields)
        {
            // Runs without a transaction by passing null.
            return Insert(fields, null);
        }

        /// <summary>
        /// 插入实体
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Insert(T obj, DbTransaction trans)
        {
            // Every entry of obj.PropertiesValue is offered for insertion. Only those whose column
            // is in InsertIgnoreFields are left out.
            Hashtable fields = obj.PropertiesValue;
            return Insert(fields, trans);
        }

        /// <summary>
        /// 插入实体
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Insert(T obj)
        {
            // Runs without a transaction by passing null.
            return Insert(obj, null);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Delete(WhereFields whereFields, DbTransaction trans)
        {
            // A null or empty WhereFields deletes nothing and returns 0, so this method never
            // issues a DELETE without a WHERE.
            if (!entity.QueryOnly)
            {
                Database db = GetDataBase();
                string cmdText = "";
                int ret = 0;
                string whereClause = "";

                if (whereFields != null && whereFields.Count != 0)
                {
                    // Table naming applies: conditions are mapped to table columns through
                    // GetColumnName because the DELETE targets entity.Table, not the base query.
                    whereClause = CreateAnyWhereClause(whereFields, db);

                    cmdText = String.Format("DELETE FROM {0} WHERE {1}"
                        , entity.Table
                        , whereClause);

                    DbCommand comm = db.CreateSqlCommand(cmdText);

                    // Parameters come from the same WhereFields, in the same order as the clause.
                    CreateAnyDbParameter(whereFields, db, comm);

                    if (trans == null)
                        ret = db.ExecuteNonQuery(comm);
                    else
                        ret = db.ExecuteNonQuery(comm, trans);
                }
                // Returns rows affected, or 0 when no conditions were given.
                return ret;
            }
            else
            {
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Delete"));
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Delete(WhereFields whereFields)
        {
            return Delete(whereFields, null);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(Hashtable fields, DbTransaction trans)
        {
            if (!entity.QueryOnly)
            {
                Database db = GetDataBase();
                string cmdText = "";
                int ret = 0;
                string whereClause = "";

                // As with the WhereFields overload, a null or empty table returns 0 without
                // running anything.
                if (fields != null && fields.Count != 0)
                {
                    StringBuilder whereClauseSb = new StringBuilder();
                    foreach (DictionaryEntry de in fields)
                    {
                        string key = de.Key.ToString().ToUpper();
                        // Builds its own equality clause, always mapping keys to table columns
                        // whatever the Subquery flag, with placeholders from the upper-cased key.
                        whereClauseSb.Append(string.Format(" {0}={1} AND", GetColumnName(key), db.CreateParameterName(key)));
                    }
                    whereClause = whereClauseSb.ToString();
                    // Drops the final "AND", leaving a trailing space.
                    whereClause = whereClause.Substring(0, whereClause.Length - 3);

                    cmdText = String.Format("DELETE FROM {0} WHERE {1}"
                        , entity.Table
                        , whereClause);

                    DbCommand comm = db.CreateSqlCommand(cmdText);

                    // Parameters for this clause come from CreateEqualsDbParameter over the same
                    // table.
                    CreateEqualsDbParameter(fields, db, comm);

                    if (trans == null)
                        ret = db.ExecuteNonQuery(comm);
                    else
                        ret = db.ExecuteNonQuery(comm, trans);
                }
                return ret;
            }
            else
            {
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Delete"));
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(Hashtable fields)
        {
            return Delete(fields, null);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(int id)
        {
            string primaryKeys = entity.PrimaryKeys;
            // Same single-key guard: a composite or missing primary key throws.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Delete"));

            Hashtable hash = new Hashtable();
            hash.Add(entity.PrimaryKeys.ToUpper(), id);
            // Goes through Delete(Hashtable) without a transaction.
            return Delete(hash);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(T obj, DbTransaction trans)
        {
            // Every property value of obj becomes an equality condition joined by AND, so a row is
            // deleted only when all those columns equal obj's values.
            Hashtable fields = obj.PropertiesValue;
            return Delete(fields, trans);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int Delete(T obj)
        {
            // Runs without a transaction by passing null.
            return Delete(obj, null);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Update(Hashtable updateFields, WhereFields whereFields, DbTransaction trans)
        {
            // The same column may appear in both SET and WHERE, so each SET value is stored under
            // key + "_" and given that placeholder. For example, updating STATUS where STATUS
            // equals 1 gives separate placeholders for STATUS_ and STATUS.
            if (!entity.QueryOnly)
            {
                Database db = GetDataBase();
                // fields holds the renamed SET entries and feeds CreateEqualsDbParameter, which
                // strips the underscore again to find the property type.
                Hashtable fields = new Hashtable();
                int ret = 0;
                string cmdText = "";
                string whereClause = "";
                string updateClause = "";

                // A null or empty updateFields returns 0 without touching the database.
                if (updateFields != null && updateFields.Count != 0)
                {
                    StringBuilder updateClauseSb = new StringBuilder();
                    foreach (DictionaryEntry de in updateFields)
                    {
                        string key = de.Key.ToString().ToUpper();
                        string dupKey = key + "_";
                        // Keys that differ only in case, such as "Name" and "NAME", become the
                        // same dupKey, and Hashtable.Add throws on the duplicate.
                        fields.Add(dupKey, de.Value);
                        updateClauseSb.Append(string.Format("{0} = {1},", GetColumnName(key), db.CreateParameterName(dupKey)));
                    }
                    updateClause = updateClauseSb.ToString();
                    // Removes the trailing comma from the SET list, e.g. "A = p1,B = p2," becomes
                    // "A = p1,B = p2".
                    updateClause = updateClause.Substring(0, updateClause.Length - 1);

                    // whereFields must be non-null here. An empty one leaves whereClause as "".
                    if (whereFields.Count != 0)
                    {
                        // Table naming again, since the UPDATE targets entity.Table.
                        whereClause = CreateAnyWhereClause(whereFields, db);
                    }

                    if (updateClause != "")
                    {
                        // The UPDATE text is built only when both the SET and the WHERE parts
                        // exist, so no statement produced here updates every row of the table.
                        if (whereClause != "")
                        {
                            cmdText = String.Format("UPDATE {0} SET {1} WHERE {2}"
                                , entity.Table
                                , updateClause
                                , whereClause);
                        }
                    }

                    DbCommand comm = db.CreateSqlCommand(cmdText);

                    //对SET子句添加参数
                    CreateEqualsDbParameter(fields, db, comm);

                    //对WHERE子句中的参数
                    CreateAnyDbParameter(whereFields, db, comm);

                    if (trans == null)
                        ret = db.ExecuteNonQuery(comm);
                    else
                        ret = db.ExecuteNonQuery(comm, trans);
                }
                // Returns rows affected, or 0 when there was nothing to set.
                return ret;
            }
            else
            {
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Update"));
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Update(Hashtable updateFields, WhereFields whereFields)
        {
            return Update(updateFields, whereFields, null);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Update(Hashtable updateFields, Hashtable fields, DbTransaction trans)
        {
            // Same SET renaming as the WhereFields overload, but the WHERE is built from equality
            // pairs with table naming.
            if (!entity.QueryOnly)
            {
                Database db = GetDataBase();
                Hashtable new_fields = new Hashtable();
                int ret = 0;
                string cmdText = "";
                string whereClause = "";
                string updateClause = "";

                // A null or empty updateFields returns 0 without running anything.
                if (updateFields != null && updateFields.Count != 0)
                {
                    StringBuilder updateClauseSb = new StringBuilder();
                    foreach (DictionaryEntry de in updateFields)
                    {
                        string key = de.Key.ToString().ToUpper();
                        string dupKey = key + "_";
                        // The "_" suffix keeps each SET parameter apart from a WHERE parameter on
                        // the same key.
                        new_fields.Add(dupKey, de.Value);
                        updateClauseSb.Append(string.Format("{0} = {1},", GetColumnName(key), db.CreateParameterName(dupKey)));
                    }
                    updateClause = updateClauseSb.ToString();
                    updateClause = updateClause.Substring(0, updateClause.Length - 1);

                    // fields must be non-null. CreateEqualsWhereClause's default maps every key to
                    // its table column.
                    if (fields.Count != 0)
                    {
                        whereClause = CreateEqualsWhereClause(fields, db);
                    }

                    if (updateClause != "")
                    {
                        if (whereClause != "")
                        {
                            cmdText = String.Format("UPDATE {0} SET {1} WHERE {2}"
                                , entity.Table
                                , updateClause
                                , whereClause);
                        }
                    }

                    // One command carries both parameter sets: first the underscored SET values,
                    // then the WHERE values.
                    DbCommand comm = db.CreateSqlCommand(cmdText);

                    //对SET子句添加参数
                    CreateEqualsDbParameter(new_fields, db, comm);

                    //对WHERE子句添加参数
                    CreateEqualsDbParameter(fields, db, comm);

                    if (trans == null)
                        ret = db.ExecuteNonQuery(comm);
                    else
                        ret = db.ExecuteNonQuery(comm, trans);
                }
                return ret;
            }
            else
            {
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Update"));
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Update(Hashtable updateFields, Hashtable fields)
        {
            return Update(updateFields, fields, null);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="whereFields"></param>
        /// <returns></returns>
        public virtual int Update(Hashtable updateFields, int id)
        {
            string primaryKeys = entity.PrimaryKeys;
            // Same single-key guard: a composite or missing primary key throws before anything is
            // built.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "GetMaxID"));

            Hashtable hash = new Hashtable();
            hash.Add(entity.PrimaryKeys.ToUpper(), id);
            // Goes through Update(Hashtable, Hashtable) without a transaction, with the primary
            // key as the only condition.
            return Update(updateFields, hash);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Update(T obj, WhereFields whereFields, DbTransaction trans)
        {
            // All of obj's property values are written as SET values, including ones the caller
            // did not change.
            Hashtable fields = obj.PropertiesValue;
            return Update(fields, whereFields, trans);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Update(T obj, WhereFields whereFields)
        {
            return Update(obj, whereFields, null);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Update(T obj, Hashtable fields, DbTransaction trans)
        {
            // As above, every property value of obj goes into SET, with the Hashtable as equality
            // conditions.
            Hashtable updateFields = obj.PropertiesValue;
            return Update(updateFields, fields, trans);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Update(T obj, Hashtable fields)
        {
            return Update(obj, fields, null);
        }

        /// <summary>
        /// 修改单条记录
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public virtual int Update(T obj, int id)
        {
            string primaryKeys = entity.PrimaryKeys;
            // Same single-key guard as the other id overloads.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "Update"));

            Hashtable hash = new Hashtable();
            hash.Add(entity.PrimaryKeys.ToUpper(), id);
            // The primary key becomes the only WHERE condition, and the update runs without a
            // transaction.
            return Update(obj, hash);
        }
        #endregion

        #region 数据获取
        /// <summary>
        /// 根据DataReader对象读取实体
        /// </summary>
        /// <param name="datareader"></param>
        /// <returns></returns>
        protected virtual T DataReaterToEntity(IDataReader datareader)
        {
            // Builds a new T for the current row by reflection. Only public properties whose
            // upper-cased name is in the template's AllPropertitiesList are read, each from the
            // reader column of that upper-cased name.
            T obj = new T();
            System.Reflection.PropertyInfo[] PropertyInfoArray = obj.GetType().GetProperties();

            List<string> columns = entity.AllPropertitiesList;
            foreach (System.Reflection.PropertyInfo PropertyInfo in PropertyInfoArray)
            {
                if (columns.Contains(PropertyInfo.Name.ToUpper()))
                {
                    // The reader must expose a column for every listed property; looking up a name
                    // it does not have throws.
                    object o = datareader[PropertyInfo.Name.ToUpper()];
                    // DBNull leaves the property at the value new T() gave it. Other values are
                    // converted to the property type with Convert.ChangeType, so a decimal 5 from
                    // the reader becomes int 5 for an int property.
                    if (o != DBNull.Value)
                        PropertyInfo.SetValue(obj, System.Convert.ChangeType(o, PropertyInfo.PropertyType), null);
                }
            }
            return obj;
        }

        private string GetSortExpress(string sortExpress)
        {
            // A null or empty sort falls back to the entity's DefaultOrderByExpress. Paging SQL is
            // always built with this result.
            return string.IsNullOrEmpty(sortExpress) ? entity.DefaultOrderByExpress : sortExpress;
        }
        #endregion

        #region GetAll

        /// <summary>
        /// 根据排序条件获取指定记录
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual List<T> GetAll()
        {
            // Uses the template entity's default ordering.
            return GetAll(entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定记录
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual List<T> GetAll(string sortExpress)
        {
            List<T> list = new List<T>();
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            // No paging here. ORDER BY is appended only when the sort is non-empty.
            if (!string.IsNullOrEmpty(sortExpress))
                sql += " ORDER BY " + sortExpress;
            // The reader is disposed once every row has been mapped, so the returned list holds no
            // open reader.
            using (IDataReader rdr = db.ExecuteReader(CommandType.Text, sql))
            {
                while (rdr.Read())
                {
                    list.Add(DataReaterToEntity(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 根据默认排序条件获取指定分页记录
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual List<T> GetAll(int startRowIndex, int pageSize)
        {
            // Pages using the template entity's default ordering.
            return GetAll(startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定分页记录
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual List<T> GetAll(int startRowIndex, int pageSize, string sortExpress)
        {
            List<T> list = new List<T>();
            string sql;

            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);

            // A pageSize of -1 turns paging off and returns every row. Any other value goes to the
            // provider's pager with startRowIndex and a sort that falls back to the default.
            if (pageSize != -1)
                sql = db.CreatePagerSql(baseQuerySql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            else
            {
                // Unpaged results are ordered only when a sort is given; the default order is not
                // filled in on this branch.
                if (!string.IsNullOrEmpty(sortExpress))
                    sql = baseQuerySql + " ORDER BY " + sortExpress;
                else
                    sql = baseQuerySql;
            }

            using (IDataReader rdr = db.ExecuteReader(CommandType.Text, sql))
            {
                while (rdr.Read())
                {
                    list.Add(DataReaterToEntity(rdr));
                }
            }
            return list;
        }
        #endregion

        #region GetAllToDataSet
        /// <summary>
        /// 根据排序条件获取指定记录,并返回DataSet对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual DataSet GetAllToDataSet()
        {
            // Uses the template entity's default ordering.
            return GetAllToDataSet(entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定记录,并返回DataSet对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual DataSet GetAllToDataSet(string sortExpress)
        {
            DataSet ds = new DataSet();
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            if (!string.IsNullOrEmpty(sortExpress))
                sql += " ORDER BY " + sortExpress;
            // The whole base query result is loaded into a new DataSet, with no paging.
            ds = db.ExecuteDataSet(CommandType.Text, sql);
            return ds;
        }

        /// <summary>
        /// 根据排序条件获取指定分页记录,并返回DataSet对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual DataSet GetAllToDataSet(int startRowIndex, int pageSize)
        {
            // Pages using the template entity's default ordering.
            return GetAllToDataSet(startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定分页记录,并返回DataSet对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual DataSet GetAllToDataSet(int startRowIndex, int pageSize, string sortExpress)
        {
            DataSet ds = new DataSet();
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            // Unlike GetAll, there is no -1 check here: the pager is always used.
            sql = db.CreatePagerSql(sql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            ds = db.ExecuteDataSet(CommandType.Text, sql);
            return ds;
        }
        #endregion

        #region GetAllToDataReader
        /// <summary>
        /// 根据排序条件获取指定记录,并返回DataReader对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual DbDataReader GetAllToDataReader()
        {
            // Uses the template entity's default ordering.
            return GetAllToDataReader(entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定记录,并返回DataReader对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <returns></returns>
        public virtual DbDataReader GetAllToDataReader(string sortExpress)
        {
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            if (!string.IsNullOrEmpty(sortExpress))
                sql += " ORDER BY " + sortExpress;
            // The open reader is handed to the caller, who must dispose it to release it.
            return db.ExecuteReader(CommandType.Text, sql);
        }

        /// <summary>
        /// 根据排序条件获取指定分页记录,并返回DataReader对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual DbDataReader GetAllToDataReader(int startRowIndex, int pageSize)
        {
            // Pages using the template entity's default ordering.
            return GetAllToDataReader(startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据排序条件获取指定分页记录,并返回DataReader对象
        /// </summary>
        /// <param name="sortExpress"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual DbDataReader GetAllToDataReader(int startRowIndex, int pageSize, string sortExpress)
        {
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            // Same rule as GetAll: -1 means no paging, and any other value goes through the pager
            // with a sort that falls back to the default.
            if (pageSize != -1)
                sql = db.CreatePagerSql(sql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            else
            {
                if (!string.IsNullOrEmpty(sortExpress))
                    sql = sql + " ORDER BY " + sortExpress;
            }
            // The open reader is returned undisposed, and the caller owns it.
            return db.ExecuteReader(CommandType.Text, sql);
        }
        #endregion

        #region Find
        /// <summary>
        /// 根据ID查找记录，返回一个实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual T FindByID(int id)
        {
            string primaryKeys = entity.PrimaryKeys;
            // Same single-key guard as the other id-based methods.
            if (primaryKeys == "" || string.IsNullOrEmpty(primaryKeys) || primaryKeys.IndexOf(",") != -1)
                throw new Exception(string.Format(ExceptionResource.ExceptionNotSupportMethod, "FindByID"));

            Hashtable fields = new Hashtable();
            fields.Add(entity.PrimaryKeys.ToUpper(), id);
            // Goes through Find with default ordering. The first row is returned, or null when
            // nothing matches.
            List<T> list = Find(fields);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(Hashtable fields)
        {
            return Find(fields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(Hashtable fields, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Each pair becomes an Equals condition on the upper-cased key. These lookups
                // therefore use query naming through CreateAnyWhereClause, unlike the Hashtable
                // write methods, which map to table columns.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return Find(whereFields, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(Hashtable fields, int startRowIndex, int pageSize)
        {
            return Find(fields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(Hashtable fields, int startRowIndex, int pageSize, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Same conversion to Equals conditions as the unpaged Hashtable overload.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return Find(whereFields, startRowIndex, pageSize, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(WhereFields whereFields)
        {
            return Find(whereFields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(WhereFields whereFields, string sortExpress)
        {
            // SQL is built by concatenation: base query, then WHERE, then ORDER BY. Changing that
            // order would produce invalid SQL.
            List<T> list = new List<T>();
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                sql = sql + " WHERE " + whereClause;
            }
            if (!string.IsNullOrEmpty(sortExpress))
                sql = sql + " ORDER BY " + sortExpress;
            DbCommand comm = db.CreateSqlCommand(sql);

            // Parameters for the same whereFields are added once the command exists. A null or
            // empty collection adds none.
            CreateAnyDbParameter(whereFields, db, comm);

            // All rows are mapped before the reader is disposed.
            using (IDataReader rdr = db.ExecuteReader(comm))
            {
                while (rdr.Read())
                {
                    list.Add(DataReaterToEntity(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(WhereFields whereFields, int startRowIndex, int pageSize)
        {
            return Find(whereFields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> Find(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress)
        {
            List<T> list = new List<T>();
            string sql;
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                // Conditions are attached before paging, so the pager pages only the filtered
                // rows.
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // -1 means no paging. Otherwise the sort falls back to the entity default for the
            // pager.
            if (pageSize != -1)
                sql = db.CreatePagerSql(baseQuerySql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            else
            {
                if (!string.IsNullOrEmpty(sortExpress))
                    sql = baseQuerySql + " ORDER BY " + sortExpress;
                else
                    sql = baseQuerySql;
            }
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            using (IDataReader rdr = db.ExecuteReader(comm))
            {
                while (rdr.Read())
                {
                    list.Add(DataReaterToEntity(rdr));
                }
            }
            return list;
        }
        #endregion

        #region FindToDataSet
        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(Hashtable fields)
        {
            return FindToDataSet(fields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(Hashtable fields, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Each pair becomes an Equals condition on the upper-cased key, using query
                // naming.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return FindToDataSet(whereFields, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(Hashtable fields, int startRowIndex, int pageSize)
        {
            return FindToDataSet(fields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(Hashtable fields, int startRowIndex, int pageSize, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Same conversion as above, then the paged WhereFields overload is used.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return FindToDataSet(whereFields, startRowIndex, pageSize, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(WhereFields whereFields)
        {
            return FindToDataSet(whereFields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(WhereFields whereFields, string sortExpress)
        {
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                // Same order of building as Find: WHERE, then ORDER BY, on the base query.
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                sql = sql + " WHERE " + whereClause;
            }
            if (!string.IsNullOrEmpty(sortExpress))
                sql = sql + " ORDER BY " + sortExpress;
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            return db.ExecuteDataSet(comm);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(WhereFields whereFields, int startRowIndex, int pageSize)
        {
            return FindToDataSet(whereFields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataSet
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataSet FindToDataSet(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress)
        {
            string sql;
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // -1 means no paging, and an empty sort then adds no ORDER BY.
            if (pageSize != -1)
                sql = db.CreatePagerSql(baseQuerySql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            else
            {
                if (!string.IsNullOrEmpty(sortExpress))
                    sql = baseQuerySql + " ORDER BY " + sortExpress;
                else
                    sql = baseQuerySql;
            }
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            // The paged or unpaged result is returned as a new DataSet.
            return db.ExecuteDataSet(comm);
        }
        #endregion

        #region FindToDataReader
        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(Hashtable fields)
        {
            return FindToDataReader(fields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(Hashtable fields, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Each pair becomes an Equals condition on the upper-cased key.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return FindToDataReader(whereFields, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(Hashtable fields, int startRowIndex, int pageSize)
        {
            return FindToDataReader(fields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(Hashtable fields, int startRowIndex, int pageSize, string sortExpress)
        {
            WhereFields whereFields = new WhereFields();
            foreach (DictionaryEntry de in fields)
            {
                // Same conversion, then the paged WhereFields overload is used.
                whereFields.Add(de.Key.ToString().ToUpper(), OperatorType.Equals, de.Value);
            }
            return FindToDataReader(whereFields, startRowIndex, pageSize, sortExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(WhereFields whereFields)
        {
            return FindToDataReader(whereFields, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(WhereFields whereFields, string sortExpress)
        {
            Database db = GetDataBase();
            string sql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                // Conditions use query naming against the base query.
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                sql = sql + " WHERE " + whereClause;
            }
            if (!string.IsNullOrEmpty(sortExpress))
                sql = sql + " ORDER BY " + sortExpress;
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            // The open reader is returned, and the caller must dispose it.
            return db.ExecuteReader(comm);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(WhereFields whereFields, int startRowIndex, int pageSize)
        {
            return FindToDataReader(whereFields, startRowIndex, pageSize, entity.DefaultOrderByExpress);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress)
        {
            string sql;
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // No -1 check here: this overload always goes through the pager, with the sort falling
            // back to the default.
            sql = db.CreatePagerSql(baseQuerySql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            // The open reader is returned, and the caller must dispose it.
            return db.ExecuteReader(comm);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindMatrixToDataReader(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns)
        {
            // Uses the template entity's default ordering for the matrix query.
            return FindMatrixToDataReader(whereFields, entity.DefaultOrderByExpress, matrixColumnField, groupField, valueField, summaryType, matrixColumns);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindMatrixToDataReader(WhereFields whereFields, string sortExpress, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns)
        {
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // The sort is appended to the filtered base query before CreateMatrixSql, so the ORDER
            // BY sits inside the SQL handed to the provider. The paged overload passes its sort to
            // the pager instead.
            if (!string.IsNullOrEmpty(sortExpress))
                baseQuerySql = baseQuerySql + " ORDER BY " + sortExpress;
            string matrixQuerySql = db.CreateMatrixSql(baseQuerySql, matrixColumnField, groupField, valueField, summaryType, matrixColumns);
            DbCommand comm = db.CreateSqlCommand(matrixQuerySql);

            CreateAnyDbParameter(whereFields, db, comm);
            // Condition parameters go first, then the matrix parameters, all on one command.
            db.AddMatrixParameters(comm, matrixColumns);

            return db.ExecuteReader(comm);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindMatrixToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns)
        {
            // Pages the matrix query using the template entity's default ordering.
            return FindMatrixToDataReader(whereFields, startRowIndex, pageSize, entity.DefaultOrderByExpress, matrixColumnField, groupField, valueField, summaryType, matrixColumns);
        }

        /// <summary>
        /// 根据指定表达式、排序条件获取指定记录，并返回DataReader
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual IDataReader FindMatrixToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns)
        {
            string sql;
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // The matrix SQL, not the base query, is paged, so startRowIndex and pageSize count
            // matrix rows. GetMatrixCount counts those same rows for the same arguments.
            string matrixQuerySql = db.CreateMatrixSql(baseQuerySql, matrixColumnField, groupField, valueField, summaryType, matrixColumns);
            sql = db.CreatePagerSql(matrixQuerySql, startRowIndex, pageSize, GetSortExpress(sortExpress));
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);
            // Both parameter sets are added to the paged command, conditions first.
            db.AddMatrixParameters(comm, matrixColumns);

            return db.ExecuteReader(comm);
        }

        /// <summary>
        /// 获取指定查询项
        /// </summary>
        /// <param name="whereFields"></param>
        /// <param name="matrixColumnField"></param>
        /// <param name="groupField"></param>
        /// <param name="valueField"></param>
        /// <param name="summaryType"></param>
        /// <param name="matrixColumnSortExpress"></param>
        /// <returns></returns>
        public virtual DataView GetMatrixColumns(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, string matrixColumnSortExpress)
        {
            // Lists the distinct values of matrixColumnField in the filtered base query by
            // grouping on that field. The result is returned as a DataView, the type the matrix
            // methods take as matrixColumns.
            List<string> list = new List<string>();
            string sql;
            Database db = GetDataBase();
            string baseQuerySql = db.GetBaseQuerySql(entity);
            string whereClause = "";
            if (whereFields != null && whereFields.Count != 0)
            {
                whereClause = CreateAnyWhereClause(whereFields, db, true);
                baseQuerySql = baseQuerySql + " WHERE " + whereClause;
            }
            // For example, with matrixColumnField "YEAR" the SQL is SELECT YEAR FROM (<base query>
            // WHERE ...) C GROUP BY YEAR.
            sql = "SELECT " + matrixColumnField + " FROM (" + baseQuerySql + ") C GROUP BY " + matrixColumnField;
            // A sort is applied by wrapping the grouped result as O, so the sort expression can
            // refer to the grouped column.
            if (!string.IsNullOrEmpty(matrixColumnSortExpress))
                sql = "SELECT * FROM (" + sql + ") O ORDER BY " + matrixColumnSortExpress;
            DbCommand comm = db.CreateSqlCommand(sql);

            CreateAnyDbParameter(whereFields, db, comm);

            // Only the first table of the result is used, and its DefaultView is returned.
            return db.ExecuteDataSet(comm).Tables[0].DefaultView;
        }
        #endregion

        #region 其他函数
        /// <summary>
        /// 获取当前实体
        /// </summary>
        /// <returns></returns>
        public virtual DataSet GetSelf()
        {
            // Takes the structure DataSet from the template entity and fills the PROMPT column of
            // each row in its first table.
            DataSet ds = entity.EntityStructure;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string _table = dr["TABLE"].ToString();
                string _header = dr["NAME"].ToString();
                // The prompt key is TABLE.NAME from the row. For example, a row with TABLE
                // "ORDERS" and NAME "AMOUNT" looks up "ORDERS.AMOUNT".
                dr["PROMPT"] = PromptProxy.GetPromptDesc(_table + "." + _header);
            }

            return ds;
        }

        /// <summary>
        /// 获取当前实体
        /// </summary>
        /// <returns></returns>
        public virtual DataSet GetSelf(WhereFields whereFields)
        {
            // The conditions are ignored, so this returns exactly what GetSelf() returns.
            return GetSelf();
        }
        #endregion
    }
}
