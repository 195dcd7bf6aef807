using System;

namespace Water.Architecture2.EntityXML
{
    /// <summary>
    /// key-property, property或ref-property标签解析结果
    /// </summary>
    internal class PropertyNode
    {
        internal PropertyNodeType NodeType { get; set; }
        internal string Name { get; set; }
        internal string Column { get; set; }
        internal string Type { get; set; }
        internal GeneratorType GeneratorType { get; set; }
        internal string GeneratorName { get; set; }
        internal bool InsertIgnore { get; set; }
        internal bool UpdateIgnore { get; set; }
        /// <summary>
        /// Full type name of the referenced entity, as registered in EntityMappingContainer.
        /// </summary>
        internal string RefEntity { get; set; }
        internal string RefProperty { get; set; }
        /// <summary>
        /// Comma list of referenced properties, each optionally "Name as Alias".
        /// </summary>
        internal string RefDisplayProperty { get; set; }
        internal RefMode RefMode { get; set; }
        /// <summary>
        /// The local property joined to RefProperty.
        /// </summary>
        internal string Property { get; set; }
        internal string Prompt { get; set; }
    }
}
