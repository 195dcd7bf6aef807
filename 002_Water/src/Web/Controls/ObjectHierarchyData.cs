/*
 * A node in a lazily loaded tree built from DataSet rows for ASP.NET hierarchical data binding.
 * Each node holds one row plus the reflected select method and its target instance. Asking for
 * children or for the parent calls that method with a WhereFields filter on the id or parent-id
 * column, extended by the owner's select parameters, and the resulting rows are wrapped as new
 * nodes that carry the same settings forward. A node's path is its parent's path plus "/" and its
 * own id, and the children result is cached per node.
 */
namespace Water.Web.Controls {
    using System;
    using System.Collections;
    using System.Web.UI;
    using System.Data;
    using System.Reflection;
    using Water.Architecture2.IDAL;
    using Water.Util;
    using System.Web.UI.WebControls;
    using System.Web;


    class ObjectHierarchyData : IHierarchyData {
        private object typeInstance;
        /// <summary>
        /// Invoked with a single WhereFields argument and cast to a DataSet whose first table holds
        /// the matching rows. Any other signature fails at Invoke or at the cast.
        /// </summary>
        private MethodInfo method;
        /// <summary>
        /// Path of the parent node. For example, "/3" with an id of 7 gives this node the Path
        /// "/3/7".
        /// </summary>
        private string parentPath;
        private DataRowView item;
        private string dataIDField;
        private string dataParentIDField;
        private string isLeafField;
        /// <summary>
        /// Null until EnsureGetChildren runs. After that, HasChildren and GetChildren share it, so
        /// the children query executes at most once per node.
        /// </summary>
        private DataSet childItems;

        private ParameterCollection _selectParameters;
        private ParameterCollection _rootParameters;
        private HttpContext _context;
        private ObjectHierarchicalDataSource _owner;

        public ObjectHierarchyData(string dataIDField, string dataParentIDField, string isLeafField, string parentPath, DataRowView item, object typeInstance, MethodInfo method, HttpContext context, ObjectHierarchicalDataSource owner, ParameterCollection selectParameters, ParameterCollection rootParameters) {
            this.parentPath = parentPath;
            this.item = item;
            this.typeInstance = typeInstance;
            this.method = method;
            this.dataIDField = dataIDField;
            this.dataParentIDField = dataParentIDField;
            this.isLeafField = isLeafField;
            _context = context;
            _owner = owner;
            _selectParameters = selectParameters;
            _rootParameters = rootParameters;
        }

        #region IHierarchyData 成员

        public IHierarchicalEnumerable GetChildren() {
            // With no leaf column, the only way to know is to query. With one, the row's flag
            // decides, and a leaf skips the query and returns null.
            if (string.IsNullOrEmpty(isLeafField)) {
                return GetChildrenHelp();
            }
            else {
                //根据isleaf 判断是否具有子节点
                if (HasChildren) {
                    return GetChildrenHelp();
                }
                return null;
            }
        }

        public IHierarchyData GetParent() {
            // Trace: parentPath "/3" gives index 0 and grandparentPath "", while parentPath ""
            // gives -1, so a node with an empty parent path has no parent.
            int index = parentPath.LastIndexOf('/');
            if (index > -1) {
                string grandparentPath = parentPath.Substring(0, index);
                WhereFields wheres = new WhereFields();
                // Finds the row whose id equals this row's parent id. Select parameters are added
                // too, so the parent must also satisfy them or nothing is returned.
                wheres.Add(dataIDField, OperatorType.Equals, item[dataParentIDField]);
                ProcessSelectParameters(wheres);
                object[] parms = new object[] { wheres };
                DataSet items = (DataSet)method.Invoke(typeInstance, parms);
                // If several rows match, only the first one in the default view becomes the
                // parent.
                if (items.Tables[0].DefaultView.Count > 0)
                    return new ObjectHierarchyData(dataIDField, dataParentIDField, isLeafField, grandparentPath, items.Tables[0].DefaultView[0], typeInstance, method, _context, _owner, _selectParameters, _rootParameters);
                return null;
            }
            else
                return null;
        }

        public bool HasChildren {
            get {
                if (string.IsNullOrEmpty(isLeafField)) {
                    EnsureGetChildren();
                    // Runs the children query only to count rows, and the result stays cached for
                    // a later GetChildren.
                    return childItems.Tables[0].DefaultView.Count > 0;
                }
                else {
                    string isLeaf = item[isLeafField].ToString();
                    bool isLeafB = false;
                    // False is passed as the default along with the column text. A true result
                    // marks a leaf, so HasChildren returns its negation.
                    isLeafB = Util.ParseDB(isLeafB, isLeaf);
                    return !isLeafB;
                }
            }
        }

        public object Item {
            get { return item; }
        }

        public string Path {
            // A DBNull id formats as an empty segment, giving a path such as "/3/".
            get { return string.Format("{0}/{1}", parentPath, item[dataIDField]); }
        }

        public string Type {
            get { return item.GetType().ToString(); }
        }

        #endregion

        private IHierarchicalEnumerable GetChildrenHelp() {
            EnsureGetChildren();
            // An empty child table maps to null rather than to an empty collection.
            if (childItems.Tables[0].DefaultView.Count > 0)
                return new ObjectHierarchicalDataCollection(dataIDField, dataParentIDField, isLeafField, Path, childItems, typeInstance, method, _context, _owner, _selectParameters, _rootParameters);
            return null;
        }

        private void EnsureGetChildren() {
            if (childItems == null) {

                WhereFields wheres = new WhereFields();
                wheres.Add(dataParentIDField, OperatorType.Equals, item[dataIDField]);

                ProcessSelectParameters(wheres);

                object[] parms = new object[] { wheres };
                // Reflection wraps any exception thrown by the select method in a
                // TargetInvocationException.
                childItems = (DataSet)method.Invoke(typeInstance, parms);
            }
        }

        #region Parameters

        private void ProcessRootParameters(WhereFields wheres) {
            // Apply the root parameters.
            foreach (DictionaryEntry param in _rootParameters.GetValues(_context, _owner)) {
                wheres.Add(param.Key.ToString(), OperatorType.Equals, param.Value);
            }
        }

        /// <summary> 
        /// Evaluates the parameter that are used to apply any where clause. 
        /// </summary> 
        private void ProcessSelectParameters(WhereFields wheres) {
            // Apply the select parameters.
            foreach (DictionaryEntry param in _selectParameters.GetValues(_context, _owner)) {
                // Parameter values are read from the current context on every call, and each
                // becomes an equality condition on the column named by the parameter.
                wheres.Add(param.Key.ToString(), OperatorType.Equals, param.Value);
            }
        }
        #endregion
    }
}
