/*
 * Turns the select parameters of the standard ObjectDataSource into a single WhereFields argument
 * before each select. Each input parameter becomes one equality condition, so the select method
 * receives one filter object instead of one argument per parameter.
 */
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Water.Architecture2.IDAL;

namespace Water.Web.Controls
{
    /// <summary>
    /// 对象数据源：调用 TypeName 的 SelectMethod(WhereFields whereFields)，SelectParameters
    /// 的每个参数（已在 InputParameters 中取值）是一个相等条件
    /// </summary>
    [ToolboxData("<{0}:ObjectDataSource runat=server></{0}:ObjectDataSource>")]
    public class ObjectDataSource : System.Web.UI.WebControls.ObjectDataSource
    {
        public ObjectDataSource()
        {
            this.Selecting += new ObjectDataSourceSelectingEventHandler(ObjectDataSource_Selecting);
        }

        private void ObjectDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            WhereFields wheres = new WhereFields();
            foreach (DictionaryEntry pd in e.InputParameters)
            {
                wheres.Add(pd.Key.ToString(), OperatorType.Equals, pd.Value);
            }
            // Clearing first leaves whereFields as the only input parameter, so the select method
            // is resolved by that one parameter name.
            e.InputParameters.Clear();
            e.InputParameters.Add("whereFields", wheres);
        }
    }
}
