/*
 * Serves AJAX calls by reflection. MethodInfo finds a public method by name on the target object
 * and accepts it only if it carries AjaxMethodAttribute. InvokeMethod calls that method and turns
 * its return value into a string in the shape the caller asks for through ReturnType. Each shape
 * accepts only certain kinds of returned value and throws an exception with the
 * ExceptionReturnTypeConvert message for anything else. The Util.Convert methods do the
 * formatting, and an exception thrown inside the invoked method reaches the caller with its
 * reflection wrapper removed.
 */
using System;
using System.Reflection;
using Water.Resources.Globalize;
using System.Web.UI;
using System.Collections;
using Water.Util;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace Water.Web
{
	/// <summary>
	/// Include functions for reflection, which will be invoked by javascript ajax method calling
	/// </summary>
	public class AjaxReflection
	{
        public static System.Reflection.MethodInfo MethodInfo(object target, string methodName)
        {
            // This runs outside the try, so a null target throws NullReferenceException without
            // the wrapping below.
            System.Type type = target.GetType();
            try
            {
                // Only public methods are found, and an overloaded name makes GetMethod throw
                // AmbiguousMatchException, which is wrapped like the other failures.
                System.Reflection.MethodInfo methodInfo = type.GetMethod(methodName);
                if(methodInfo != null)
                {
                    // Passing true also accepts the attribute when it is declared on an overridden
                    // base method.
                    object[] objAttributes = methodInfo.GetCustomAttributes(typeof(Water.Web.AjaxMethodAttribute), true);
                    if(objAttributes.Length >0)
                    {
                        return methodInfo;
                    }
                    else
                    {
                        throw new Exception(string.Format(ExceptionResource.ExceptionNotAjaxMethod , methodName));
                    }
                }
                else
                {
                    throw new Exception(string.Format(ExceptionResource.ExceptionNotFoundedMethod , methodName));
                }
            }
            catch(Exception ex)
            {
                // Every failure becomes a plain Exception with the same message, and the original
                // one as its inner exception.
                throw new Exception(ex.Message, ex);
            }
        }

        public static string InvokeMethod(object target, System.Reflection.MethodInfo methodInfo, object[] parameters, ReturnType returnType)
        {
            object returnObject=null;
            string result;
            try
            {
                // The parameters must match the method's signature in count and type; a mismatch
                // throws ArgumentException or TargetParameterCountException, which are not caught
                // here.
                returnObject = methodInfo.Invoke(target, parameters);
                Type methodReturnType = methodInfo.ReturnType;
                switch (returnType)
                {
                    case ReturnType.OnlyValue:
                        // IsValueType already covers primitives and enums. Decimal and string are
                        // checked on the returned object, so a method declared as object that
                        // returns a string is also accepted.
                        if (methodReturnType.IsPrimitive || methodReturnType.IsValueType || methodReturnType.IsEnum || returnObject is decimal || returnObject is string)
                        {
                            result = Util.Convert.ToStringFromPrimitive(returnObject);
                        }
                        else
                        {
                            throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                        }
                        break;
                    case ReturnType.Array:
                        // A string is excluded because it is itself IEnumerable over its
                        // characters.
                        if (returnObject is System.Collections.IEnumerable && !(returnObject is string))
                        {
                            result = Util.Convert.ToArrayStringFromEnumerable((System.Collections.IEnumerable)returnObject);
                            
                        }
                        else
                        {
                            throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                        }
                        break;
                    case ReturnType.JSON:
                        // The dictionary test uses the runtime object, so it takes precedence over
                        // the declared type. Any other method with a class return type, or any
                        // non-null value, goes to the custom-object writer.
                        if (returnObject is System.Collections.IDictionary)
                        {
                            result = Util.Convert.ToJSONStringFromDictionary((System.Collections.IDictionary)returnObject);
                        }
                        else if (methodReturnType.IsClass || returnObject!=null )
                        {
                            result = Util.Convert.ToJSONStringFromCustomObect(returnObject);
                        }
                        else
                        {
                            throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                        }
                        break;
                    case ReturnType.JSONInArray:
                        // This test uses the declared return type, while the DataSet, IDataReader
                        // and DataTable tests below use the returned object.
                        if (methodReturnType.IsGenericType )
                        { //.net 2.0以上版本仅支持

                            // Any generic type that can be enumerated, such as List<T>, IList<T> or
                            // IEnumerable<T>, is written as an array.
                            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(methodReturnType))
                            {
                                result = Util.Convert.ToArrayJSONStringFromGenercList(returnObject);
                            }
                            else
                            {
                                throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                            }

                        }
                        else if (returnObject is System.Data.DataSet)
                        {
                            result = Util.Convert.ToJSONStringFromDataSet((System.Data.DataSet)returnObject);
                        }
                        else if (returnObject is System.Data.IDataReader)
                        {
                            result = Util.Convert.ToJSONStringFromDataReader((System.Data.IDataReader)returnObject);
                        }
                        else if (returnObject is System.Data.DataTable)
                        {
                            result = Util.Convert.ToJSONStringFromDataTable((System.Data.DataTable)returnObject);
                        }
                        else
                        {
                            throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                        }
                        break;
                    case ReturnType.ArrayInArray:
                        // These are the same three data shapes as in JSONInArray, but written as
                        // nested arrays rather than objects.
                        if (returnObject is System.Data.DataSet)
                        {
                            result = Util.Convert.ToArrayStringFromDataSet((System.Data.DataSet)returnObject);
                        }
                        else if (returnObject is System.Data.IDataReader)
                        {
                            result = Util.Convert.ToArrayStringFromDataReader((System.Data.IDataReader)returnObject);
                        }
                        else if (returnObject is System.Data.DataTable)
                        {
                            result = Util.Convert.ToArrayStringFromDataTable((System.Data.DataTable)returnObject);
                        }
                        else
                        {
                            throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                        }
                        break;
					default:
						throw new Exception(string.Format(ExceptionResource.ExceptionReturnTypeConvert));
                }
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                // Rethrows the exception raised inside the invoked method, so callers see it
                // instead of the reflection wrapper.
                if (tie.InnerException != null)
                {
                    throw tie.InnerException;
                }
                else
                {
                    throw tie;
                }
            }
            // Every branch either assigns result or throws, so result is set by the time it is
            // returned.
            return result;
        }
	}
}
