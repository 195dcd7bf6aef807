/*
 * Holds what was read from one entity element: attributes as plain values and child property tags
 * as one ordered list. EntityMapping.init copies these values and derives its lookup maps from
 * PropertyNodes.
 */
using System;
using System.Collections.Generic;

namespace Water.Architecture2.EntityXML
{
    /// <summary>
    /// entity标签解析结果
    /// </summary>
    internal class EntityNode
    {
        private List<PropertyNode> propertyNodes = new List<PropertyNode>();

        /// <summary>
        /// key-property, property and ref-property tags, in the order of the file.
        /// </summary>
        internal List<PropertyNode> PropertyNodes
        {
            get { return propertyNodes; }
        }

        internal string EntityClass { get; set; }
        internal string Table { get; set; }
        internal string View { get; set; }
        internal string Sql { get; set; }
        /// <summary>
        /// The three bool flags read false unless they are set.
        /// </summary>
        internal bool QueryOnly { get; set; }
        internal string ConnectionStringName { get; set; }
        internal string DefaultOrderByExpress { get; set; }
        internal bool Cache { get; set; }
        internal string DalClass { get; set; }
        internal string DalAssembly { get; set; }
        internal bool Subquery { get; set; }
    }
}
