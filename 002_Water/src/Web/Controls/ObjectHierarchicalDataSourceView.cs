/*
 * Loads one level of a tree for hierarchical data binding by calling a list method through
 * reflection and keeping the DataSet it returns. The constructor picks the level from the parent
 * path: either the root level or the children of the ID in the path's last segment. Each query is
 * a WhereFields of equality conditions, with the current values of the select parameters added,
 * and the method must accept that single WhereFields argument and return a DataSet. Select passes
 * the loaded rows and all settings to ObjectHierarchicalDataCollection, which builds the nodes.
 */
using System;
using System.Web.UI;
using System.Reflection;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Collections;
using Water.Architecture2.IDAL;
using System.Collections.Specialized;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
	/// <summary>
	/// View for ObjectHierarchicalDataSource
	/// </summary>
	public class ObjectHierarchicalDataSourceView : HierarchicalDataSourceView
	{
		private Object typeInstance;
		private MethodInfo method;
		private string parentPath;
		private string dataIDField;
		private string dataParentIDField;
		private string isLeafField;
		private string rootParentID;
		private DataSet childItems;
        private ParameterCollection _selectParameters;
        private ParameterCollection _rootParameters;
		private HttpContext _context;
		private ObjectHierarchicalDataSource _owner;

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="dataIDField">绑定的数据标识字段名称</param>
		/// <param name="dataParentIDField">父绑定的数据标识字段名称</param>
		/// <param name="parentPath">父节点的路径</param>
		/// <param name="typeInstance">object implements List method</param>
		/// <param name="rootParentID">root ID</param>
		/// <param name="method">List method</param>
		/// <param name="context">context</param>
		public ObjectHierarchicalDataSourceView(string dataIDField, string dataParentIDField, 
			string isLeafField, string parentPath, 
			string rootParentID, Object typeInstance, MethodInfo method, 
            HttpContext context, ObjectHierarchicalDataSource owner, 
			ParameterCollection selectParameters, 
			ParameterCollection rootParameters)
		{
			this.parentPath = parentPath;
			this.typeInstance = typeInstance;
			this.method = method;
			this.dataIDField = dataIDField;
			this.dataParentIDField = dataParentIDField;
			this.rootParentID = rootParentID;
			this._context = context;
			this._owner = owner;

            _selectParameters = selectParameters;
            _rootParameters = rootParameters;
			this.isLeafField = isLeafField;

			// A path that is null, blank or "/" after trimming means the root level.
			if(parentPath == null || ( parentPath!= null && (parentPath.Trim().Equals("/") || parentPath.Trim().Equals(""))))
			{
				//顶层数据
                if(this.RootParameters.Count>0)
                {
                    // With root parameters, the root level is whatever matches the select and root
                    // parameter values, and rootParentID is not used.
                    WhereFields searchCondition=new WhereFields();
                    this.ProcessSelectParameters( searchCondition);
                    this.ProcessRootParameters(searchCondition);
                    WhereFields[] parameter=new WhereFields[]{searchCondition};
                    childItems=(DataSet)method.Invoke(this.typeInstance, parameter);
                }
                else
                {
					WhereFields searchCondition=new WhereFields();
					// Without root parameters, the first query looks for the row whose ID equals
					// rootParentID, so the root node itself is shown.
					searchCondition.Add(this.dataIDField, OperatorType.Equals, this.rootParentID);
					this.ProcessSelectParameters( searchCondition);
					WhereFields[] parameter=new WhereFields[]{searchCondition};
					childItems=(DataSet)method.Invoke(this.typeInstance, parameter);
					// The returned DataSet must contain at least one table. When no row matched,
					// the query is repeated with rootParentID as the parent ID, so the root's
					// children become the top level.
					if(childItems.Tables[0].DefaultView.Count == 0)
					{
						WhereFields searchCondition2=new WhereFields();
						searchCondition2.Add(this.dataParentIDField, OperatorType.Equals, this.rootParentID);
						this.ProcessSelectParameters( searchCondition2);
						WhereFields[] parameter2=new WhereFields[]{searchCondition2};
						childItems=(DataSet)method.Invoke(this.typeInstance, parameter2);
					}
				}
				
			}
			else
			{
				// The parent ID is the last path segment, so "/1/5" yields "5".
				int parentPos = this.parentPath.LastIndexOf('/');
				// For a path with no '/', nothing is queried and childItems stays null.
				if(parentPos > -1)
				{
					string sParentID = this.parentPath.Substring(parentPos+1);
					WhereFields searchCondition=new WhereFields();
					searchCondition.Add(this.dataParentIDField, OperatorType.Equals, sParentID);
					this.ProcessSelectParameters( searchCondition);
					WhereFields[] parameter=new WhereFields[]{searchCondition};
					childItems=(DataSet)method.Invoke(this.typeInstance, parameter);
				}
			}
		}

		/// <summary>
		/// Implementation of abstract Select method.Return result as IHierarchicalEnumerable
		/// </summary>
		public override System.Web.UI.IHierarchicalEnumerable Select()
		{
			// Rows are queried once, in the constructor, so each call to Select wraps the same
			// DataSet.
			return new ObjectHierarchicalDataCollection(dataIDField, dataParentIDField, 
				isLeafField, 
				parentPath, childItems, 
				typeInstance, method, 
				_context, _owner, _selectParameters, _rootParameters);
		}

		#region select parameters
        public ParameterCollection SelectParameters
        {
            get
            {
                // The collection is created on first read, so a view built with null collections
                // reads as empty, which the Count check in the constructor relies on.
                if (_selectParameters == null)
                    _selectParameters = new ParameterCollection();

                return _selectParameters;
            }
            set
            {
                _selectParameters = value;

            }

        }
        public ParameterCollection RootParameters
        {
            get
            {
                if (_rootParameters == null)
                    _rootParameters = new ParameterCollection();

                return _rootParameters;
            }
            set
            {
                _rootParameters = value;

            }

        }

        private void ProcessRootParameters(WhereFields wheres)
        {
            // GetValues evaluates each parameter against the HTTP context and the owning control,
            // and every entry becomes an equality condition whose field name is the parameter
            // name.
            System.Collections.Specialized.IOrderedDictionary values = this.RootParameters.GetValues(_context, _owner);
            foreach (System.Collections.DictionaryEntry pd in values)
            {
                wheres.Add(pd.Key.ToString(), OperatorType.Equals, pd.Value);
            }
        }

        private void ProcessSelectParameters(WhereFields wheres)
        {
            System.Collections.Specialized.IOrderedDictionary values = this.SelectParameters.GetValues(_context, _owner);
            foreach (System.Collections.DictionaryEntry pd in values)
            {
                wheres.Add(pd.Key.ToString(), OperatorType.Equals, pd.Value);
            }
        } 
        #endregion
	}
}
