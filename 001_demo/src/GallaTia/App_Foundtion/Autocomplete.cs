/*
 * Answers autocomplete requests by loading a data-access type named in the query string, filtering
 * one of its fields with a LIKE pattern, calling a lookup method on it through reflection and
 * writing the result as JSON text. Without MethodName, the limit parameter chooses between
 * FindToDataReader, with or without a row cap, and GetAllToDataReader. With MethodName, the named
 * parameterless method of the IBaseDAL contract is called, and the result's runtime type picks the
 * JSON converter. Nothing is kept between requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Compilation;
using System.Reflection;
using System.Data.SqlClient;
using Water.Architecture2.IDAL;
using Water.Web;

namespace GallaTia.App_Foundtion
{
    /// <summary>
    /// 自动完成处理程序
    /// </summary>
    public class Autocomplete : IHttpHandler
    {
        #region IHttpHandler 成员
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // Runs before any output is written, so the whole response goes through the page
            // manager's stream compression.
            PageManager.StreamCompress(context);

            string searchParams = context.Request.QueryString["q"];
            string matchField = context.Request.QueryString["MatchField"];
            // A missing MatchCase gives false, but any value other than true or false throws a
            // FormatException.
            bool matchCase = Convert.ToBoolean(context.Request.QueryString["MatchCase"]);
            string typeName = context.Request.QueryString["TypeName"];
            string limit = context.Request.QueryString["limit"];
            string methodName = context.Request.QueryString["MethodName"];

            // Both flags are true, so an unknown type name throws instead of returning null, and
            // the name is matched ignoring case.
            Type type = BuildManager.GetType(typeName, true, true);
            // Only a data-access class is served, and only the methods of its IBaseDAL contract.
            Type dalType = type.GetInterface(typeof(IBaseDAL<>).FullName);
            if (dalType == null)
                throw new HttpException(403, "Forbidden");
            MethodInfo method = null;
            string result = string.Empty;

            WhereFields wheres = new WhereFields();

            // The field name is upper-cased and the search text is wrapped in wildcards, so q=ab
            // becomes %ab% and matches anywhere in the field.
            if (matchCase)
            {
                wheres.Add(matchField.ToUpper(), OperatorType.Like, "%" + searchParams + "%");
            }
            else
            {
                wheres.Add(matchField.ToUpper(), OperatorType.Like, "%" + searchParams + "%", true);
            }
            // Needs a public parameterless constructor on the named type.
            object entityObject = Activator.CreateInstance(type);


            object returnObject = null;

            if (string.IsNullOrEmpty(methodName))
            {
                if (!string.IsNullOrEmpty(limit))
                {
                    // A limit of 0 means no row cap; for limit=10 the three-argument overload is
                    // called as FindToDataReader(wheres, 0, 10).
                    if (limit == "0")
                    {
                        method = type.GetMethod("FindToDataReader", new Type[] { typeof(WhereFields) });
                        returnObject = method.Invoke(entityObject, new WhereFields[] { wheres });
                    }
                    else
                    {
                        // int.Parse throws on non-numeric limit text.
                        int intLimit = int.Parse(limit);
                        method = type.GetMethod("FindToDataReader", new Type[] { typeof(WhereFields), typeof(int), typeof(int) });
                        object[] parameters = new object[] { wheres, 0, intLimit };
                        returnObject = method.Invoke(entityObject, parameters);
                    }
                }
                else
                {
                    method = type.GetMethod("GetAllToDataReader", Type.EmptyTypes);
                    returnObject = method.Invoke(entityObject, null);
                }
                if (method != null && returnObject != null)
                {
                    result = Water.Util.Convert.ToJSONStringFromDataReader((IDataReader)returnObject);
                }
            }
            else
            {
                // The method is looked up on the interface and invoked on the concrete instance,
                // so only parameterless IBaseDAL members can be reached this way.
                method = dalType.GetMethod(methodName, Type.EmptyTypes);
                returnObject = method.Invoke(entityObject, null);
                // The first type that matches decides the converter; anything unmatched goes
                // through the custom-object converter.
                if (returnObject is DataSet)
                {
                    result = Water.Util.Convert.ToJSONStringFromDataSet((DataSet)returnObject);
                }
                else if (returnObject is IDataReader)
                {
                    result = Water.Util.Convert.ToJSONStringFromDataReader((IDataReader)returnObject);
                }
                else if (returnObject is DataTable)
                {
                    result = Water.Util.Convert.ToJSONStringFromDataTable((DataTable)returnObject);
                }
                else if (returnObject is IDictionary)
                {
                    result = Water.Util.Convert.ToJSONStringFromDictionary((IDictionary)returnObject);
                }
                else
                {
                    result = Water.Util.Convert.ToJSONStringFromCustomObect(returnObject);
                }
            }

            context.Response.Write(result);
            // Ends the response at this point, so nothing more is written after the JSON.
            context.Response.End();
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
