using System;
using System.Collections.Generic;
using Water.Architecture2.EntityXML;

namespace Water.Architecture2.Model
{
    /// <summary>
    /// 实体映射类: one entity element of a mapping file. Property keys are upper-case property names.
    /// </summary>
    internal class EntityMapping
    {
        private List<PropertyNode> refProertyNodes = new List<PropertyNode>();
        private Dictionary<string, string> propertieColumnsMap = new Dictionary<string, string>();
        private Dictionary<string, string> directPropertieColumnsMap = new Dictionary<string, string>();
        private PropertiesTypeMap propertiesType = new PropertiesTypeMap();
        private Dictionary<string, string> autoGenerators = new Dictionary<string, string>();
        private List<string> insertIgnoreFields = new List<string>();
        private List<string> allPropertitiesList = new List<string>();

        internal string Table { get; private set; }
        internal string View { get; private set; }
        internal string Sql { get; private set; }
        internal bool QueryOnly { get; private set; }
        internal string ConnectionStringName { get; private set; }
        internal string DefaultOrderByExpress { get; private set; }
        internal bool Subquery { get; private set; }
        /// <summary>
        /// The DAL class and its assembly, for BaseBLL.
        /// </summary>
        internal string DalClass { get; private set; }
        internal string DalAssembly { get; private set; }
        /// <summary>
        /// Key-property names joined with commas.
        /// </summary>
        internal string PrimaryKeys { get; private set; }
        /// <summary>
        /// Written by Database.GetBaseQuerySql the first time it is asked for this entity.
        /// </summary>
        internal string BaseQuerySql { get; set; }

        internal List<PropertyNode> PropertyNodes { get; private set; }
        internal List<PropertyNode> RefProertyNodes { get { return refProertyNodes; } }
        /// <summary>
        /// Every named property (key, plain and ref) to its column.
        /// </summary>
        internal Dictionary<string, string> PropertieColumnsMap { get { return propertieColumnsMap; } }
        /// <summary>
        /// Key and plain properties to their columns.
        /// </summary>
        internal Dictionary<string, string> DirectPropertieColumnsMap { get { return directPropertieColumnsMap; } }
        internal PropertiesTypeMap PropertiesType { get { return propertiesType; } }
        /// <summary>
        /// Column to sequence name, for Sequence keys.
        /// </summary>
        internal Dictionary<string, string> AutoGenerators { get { return autoGenerators; } }
        /// <summary>
        /// Columns marked insert-ignore.
        /// </summary>
        internal List<string> InsertIgnoreFields { get { return insertIgnoreFields; } }
        /// <summary>
        /// Columns of the base query: the direct properties and the display aliases of ref-properties.
        /// </summary>
        internal List<string> AllPropertitiesList { get { return allPropertitiesList; } }

        internal void init(EntityNode entityNode)
        {
            Table = entityNode.Table;
            View = entityNode.View;
            Sql = entityNode.Sql;
            QueryOnly = entityNode.QueryOnly;
            ConnectionStringName = entityNode.ConnectionStringName;
            DefaultOrderByExpress = entityNode.DefaultOrderByExpress;
            Subquery = entityNode.Subquery;
            DalClass = entityNode.DalClass;
            DalAssembly = entityNode.DalAssembly;
            PropertyNodes = entityNode.PropertyNodes;

            List<string> keys = new List<string>();
            foreach (PropertyNode node in entityNode.PropertyNodes)
            {
                if (node.NodeType == PropertyNodeType.RefProperty)
                {
                    refProertyNodes.Add(node);
                    // The same split as Database.GetBaseQuerySql: "Name as Alias" gives ALIAS.
                    foreach (string refDisPlay in node.RefDisplayProperty.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] pair = refDisPlay.ToUpper().Split(new string[] { " AS " }, StringSplitOptions.RemoveEmptyEntries);
                        if (pair.Length > 0)
                            allPropertitiesList.Add(pair[pair.Length - 1].Trim());
                    }
                }
                if (string.IsNullOrEmpty(node.Name))
                    continue;

                string name = node.Name.ToUpper();
                propertieColumnsMap[name] = node.Column;
                propertiesType[name] = string.IsNullOrEmpty(node.Type) ? null : System.Type.GetType(node.Type);
                if (node.NodeType == PropertyNodeType.RefProperty)
                    continue;

                directPropertieColumnsMap[name] = node.Column;
                allPropertitiesList.Add(name);
                if (node.InsertIgnore)
                    insertIgnoreFields.Add(node.Column);
                if (node.NodeType == PropertyNodeType.KeyProperty)
                {
                    keys.Add(node.Name);
                    if (node.GeneratorType == GeneratorType.Sequence)
                        autoGenerators[node.Column] = node.GeneratorName;
                }
            }
            PrimaryKeys = string.Join(",", keys.ToArray());
        }
    }

    /// <summary>
    /// Property name to type; a name that is not mapped gives null.
    /// </summary>
    internal class PropertiesTypeMap : Dictionary<string, Type>
    {
        internal new Type this[string key]
        {
            get
            {
                Type type;
                TryGetValue(key, out type);
                return type;
            }
            set { base[key] = value; }
        }
    }
}
