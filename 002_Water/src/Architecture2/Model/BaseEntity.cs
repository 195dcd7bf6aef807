/*
 * Gives every entity class its table, columns, keys and SQL settings by looking up the
 * EntityMapping registered under its runtime type name. It can also read the current property
 * values by reflection and describe the mapped properties as a DataSet. Nothing is stored on the
 * instance, so serializing an entity carries only the derived class's own fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Water.Architecture2.EntityXML;

namespace Water.Architecture2.Model
{
    /// <summary>
    /// 实体基类: every member reads the EntityMapping registered under the entity's full type name,
    /// so a derived class needs no properties of its own.
    /// </summary>
    [Serializable]
    public class BaseEntity
    {
        /// <summary>
        /// Looked up on each access rather than cached, so every property below costs one container
        /// lookup; because the key is the runtime type, a derived class reads its own mapping.
        /// </summary>
        private EntityMapping Mapping
        {
            get { return EntityMappingContainer.Get(GetType().ToString()); }
        }

        internal string ConnectionStringName { get { return Mapping.ConnectionStringName; } }
        internal string Table { get { return Mapping.Table; } }
        internal string View { get { return Mapping.View; } }
        internal string Sql { get { return Mapping.Sql; } }
        internal bool QueryOnly { get { return Mapping.QueryOnly; } }
        internal bool Subquery { get { return Mapping.Subquery; } }
        internal string DefaultOrderByExpress { get { return Mapping.DefaultOrderByExpress; } }
        /// <summary>
        /// Key names keep their original case: two keys Id and Code give "Id,Code".
        /// </summary>
        internal string PrimaryKeys { get { return Mapping.PrimaryKeys; } }
        internal string BaseQuerySql { get { return Mapping.BaseQuerySql; } }
        internal Dictionary<string, string> PropertieColumnsMap { get { return Mapping.PropertieColumnsMap; } }
        internal Dictionary<string, string> DirectPropertieColumnsMap { get { return Mapping.DirectPropertieColumnsMap; } }
        internal PropertiesTypeMap PropertiesType { get { return Mapping.PropertiesType; } }
        internal Dictionary<string, string> AutoGenerators { get { return Mapping.AutoGenerators; } }
        internal List<string> InsertIgnoreFields { get { return Mapping.InsertIgnoreFields; } }
        internal List<string> AllPropertitiesList { get { return Mapping.AllPropertitiesList; } }
        internal List<PropertyNode> RefProertyNodes { get { return Mapping.RefProertyNodes; } }

        /// <summary>
        /// This instance's values of its mapped public properties, keyed by upper-case property name.
        /// </summary>
        internal Hashtable PropertiesValue
        {
            get
            {
                Hashtable values = new Hashtable();
                // Only public properties are seen, and their names are upper-cased to match the
                // mapping keys: CountryId becomes COUNTRYID. A property with no mapping entry is
                // left out, and so is a mapped name with no public property.
                foreach (PropertyInfo propertyInfo in GetType().GetProperties())
                {
                    string name = propertyInfo.Name.ToUpper();
                    if (PropertieColumnsMap.ContainsKey(name))
                        values[name] = propertyInfo.GetValue(this, null);
                }
                return values;
            }
        }

        /// <summary>
        /// A new DataSet with one row per mapped property: TABLE, NAME and its PROMPT.
        /// </summary>
        internal DataSet EntityStructure
        {
            get
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("TABLE");
                dt.Columns.Add("NAME");
                dt.Columns.Add("PROMPT");
                EntityMapping mapping = Mapping;
                // Rows follow the order of the mapping file. Nodes without a name are skipped, and
                // every row repeats the mapping's Table.
                foreach (PropertyNode node in mapping.PropertyNodes)
                {
                    if (!string.IsNullOrEmpty(node.Name))
                        dt.Rows.Add(mapping.Table, node.Name, node.Prompt);
                }
                // A new table and DataSet are built on each read, so a caller's changes never
                // reach the mapping.
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                return ds;
            }
        }
    }
}
