using System;

namespace Water.Architecture2.EntityXML
{
    /// <summary>
    /// PropertyNode Type
    /// </summary>
    internal enum PropertyNodeType
    {
        //Tag: property 
        Property,  // common properties

        // Tag:key-property 
        KeyProperty, // Primary key properties

        //Tag:ref-property
        RefProperty, // Foreign Key Properties

        //Tag:query-Sql
        QuerySql // SqlQuery property
    }

      /// <summary>
    /// auto-increment create enums
    /// </summary>
    internal enum GeneratorType
    {
        /// <summary>
        /// None is the default value, so a key-property without a generator-type attribute keeps
        /// it.
        /// </summary>
        None,
        Assigned,
        Indentity,
        Sequence
    }

      /// <summary>
    /// RefMode enums
    /// </summary>
    internal enum RefMode
    {
        /// <summary>
        /// InnerJoin comes first, so it is the default value and also what unknown ref-mode text
        /// maps to.
        /// </summary>
        InnerJoin,
        LeftJoin,
        RightJoin,
        FullJoin,
        CrossJoin
    }
}
