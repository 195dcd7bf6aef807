/*
 * Presents one level of a hierarchical data source from a DataSet result. Enumeration yields the
 * DataRowView items of the first table's default view, and GetHierarchyData wraps each item in an
 * ObjectHierarchyData. Every setting passed to the constructor goes unchanged to each node: the
 * field names, the parent path, the select method and its target instance, the context, the owner
 * and both parameter collections. That lets each node run the same query for its own children and
 * parent.
 */
using System.Collections;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
    /// <summary>
    /// The rows of the first table of a DataSet, each handed out as an ObjectHierarchyData that
    /// queries its own children and parent.
    /// </summary>
    class ObjectHierarchicalDataCollection : IHierarchicalEnumerable
    {
        private string dataIDField;
        private string dataParentIDField;
        private string isLeafField;
        private string parentPath;
        private DataSet childItems;
        private object typeInstance;
        private MethodInfo method;
        private HttpContext context;
        private ObjectHierarchicalDataSource owner;
        private ParameterCollection selectParameters;
        private ParameterCollection rootParameters;

        public ObjectHierarchicalDataCollection(string dataIDField, string dataParentIDField, string isLeafField, string parentPath, DataSet childItems, object typeInstance, MethodInfo method, HttpContext context, ObjectHierarchicalDataSource owner, ParameterCollection selectParameters, ParameterCollection rootParameters)
        {
            this.dataIDField = dataIDField;
            this.dataParentIDField = dataParentIDField;
            this.isLeafField = isLeafField;
            this.parentPath = parentPath;
            this.childItems = childItems;
            this.typeInstance = typeInstance;
            this.method = method;
            this.context = context;
            this.owner = owner;
            this.selectParameters = selectParameters;
            this.rootParameters = rootParameters;
        }

        public IEnumerator GetEnumerator()
        {
            // Only Tables[0] is read, so any other table in the DataSet is ignored, and a DataSet
            // with no tables fails here.
            return childItems.Tables[0].DefaultView.GetEnumerator();
        }

        public IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            // The cast holds because the enumerated items come from the DataView enumerator above.
            return new ObjectHierarchyData(dataIDField, dataParentIDField, isLeafField, parentPath, (DataRowView)enumeratedItem, typeInstance, method, context, owner, selectParameters, rootParameters);
        }
    }
}
