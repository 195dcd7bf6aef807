/*
 * Describes one query condition a control contributes: the entity field, the OperatorType
 * comparison, and the expression that supplies the value. Each member carries globalized
 * description and category attributes and is marked browsable, so a property grid lists them under
 * the QUERY category.
 */
using Water.Resources.Globalize;
using Water.Architecture2.IDAL;

namespace Water.Web.Controls.BaseInterface
{
    public interface IQueryCondition
    {
        //attribute-mapped Entity
        [GlobalizeDescription("QueryField")]
        [GlobalizeCategory("QUERY")]
        [System.ComponentModel.Browsable(true)]        
        string QueryField { get; set; }

        //query condition operator (such as greater, less than, etc..)
        [GlobalizeDescription("QueryOperator")]
        [GlobalizeCategory("QUERY")]
        [System.ComponentModel.Browsable(true)]
        OperatorType QueryOperator { get; set; }

        //filter condition value retrieved by a property
        [GlobalizeDescription("QueryExpression")]
        [GlobalizeCategory("QUERY")]
        [System.ComponentModel.Browsable(true)]
        string QueryExpression { get; set; }

        /// <summary>
        /// Only a getter is declared, so callers cannot set this through the interface.
        /// </summary>
        [GlobalizeDescription("QueryProperty")]
        [GlobalizeCategory("QUERY")]
        [System.ComponentModel.Browsable(true)]
        string QueryProperty { get; }
    }
}
