/*
 * Serves a hierarchical data source that finds its select method by reflection and hands
 * everything a tree needs to ObjectHierarchicalDataSourceView. Each call to GetHierarchicalView
 * resolves TypeName, looks up SelectMethod by its single WhereFields parameter and creates a fresh
 * instance of the type. It then gives the view the field names, the requested view path,
 * RootParentID, the page context and both parameter collections. The markup attributes make
 * SelectParameters and RootParameters inner properties, so they are written as child elements of
 * the control.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.WebControls;
using Water.Architecture2.IDAL;

namespace Water.Web.Controls
{
    /// <summary>
    /// 层次数据源：调用 TypeName 的 SelectMethod(WhereFields)，把返回的 DataSet 的行按
    /// DataIDField 和 DataParentIDField 组成树
    /// </summary>
    [ToolboxData("<{0}:ObjectHierarchicalDataSource runat=server></{0}:ObjectHierarchicalDataSource>")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ObjectHierarchicalDataSource : HierarchicalDataSourceControl
    {
        private string typeName;
        private string selectMethod;
        private string dataIDField;
        private string dataParentIDField;
        private string isLeafField;
        private string rootParentID;
        private ParameterCollection selectParameters;
        private ParameterCollection rootParameters;

        [Category("Data"), GlobalizeDescription("TypeName")]
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }

        /// <summary>
        /// The method takes one WhereFields and returns a DataSet.
        /// </summary>
        [Category("Data")]
        public string SelectMethod
        {
            get { return selectMethod; }
            set { selectMethod = value; }
        }

        [Category("Data"), GlobalizeDescription("DataIDField")]
        public string DataIDField
        {
            get { return dataIDField; }
            set { dataIDField = value; }
        }

        [Category("Data"), GlobalizeDescription("DataParentIDField")]
        public string DataParentIDField
        {
            get { return dataParentIDField; }
            set { dataParentIDField = value; }
        }

        [Category("Data"), GlobalizeDescription("IsLeafField")]
        public string IsLeafField
        {
            get { return isLeafField; }
            set { isLeafField = value; }
        }

        [Category("Data"), GlobalizeDescription("RootParentID")]
        public string RootParentID
        {
            get { return rootParentID; }
            set { rootParentID = value; }
        }

        [Category("Data"), PersistenceMode(PersistenceMode.InnerProperty)]
        public ParameterCollection SelectParameters
        {
            get
            {
                // Created on first read, so markup and code can add parameters without ever
                // assigning the collection.
                if (selectParameters == null)
                    selectParameters = new ParameterCollection();
                return selectParameters;
            }
        }

        /// <summary>
        /// With root parameters the top level is the rows they select, instead of RootParentID's.
        /// </summary>
        [Category("Data"), PersistenceMode(PersistenceMode.InnerProperty)]
        public ParameterCollection RootParameters
        {
            get
            {
                if (rootParameters == null)
                    rootParameters = new ParameterCollection();
                return rootParameters;
            }
        }

        protected override HierarchicalDataSourceView GetHierarchicalView(string viewPath)
        {
            // The two true arguments make an unknown type name throw and let the name match
            // regardless of case.
            Type type = BuildManager.GetType(this.TypeName, true, true);
            // GetMethod returns null when no public method has exactly this name and one
            // WhereFields parameter; the result goes to the view as it is.
            MethodInfo method = type.GetMethod(this.SelectMethod, new Type[] { typeof(WhereFields) });
            // Activator.CreateInstance needs a public parameterless constructor, and a new
            // instance is made for every view request.
            return new ObjectHierarchicalDataSourceView(this.DataIDField, this.DataParentIDField, this.IsLeafField, viewPath,
                this.RootParentID, Activator.CreateInstance(type), method, this.Context, this, this.SelectParameters, this.RootParameters);
        }
    }
}
