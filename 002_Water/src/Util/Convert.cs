/*
 * Serializes results to JSON text with JavaScriptSerializer after reshaping them. A data reader
 * becomes a list of column-to-value dictionaries or a list of value arrays, and tables and data
 * sets go through a reader first. Dictionaries get string keys, and plain objects become
 * dictionaries of their public readable properties. DBNull becomes null in rows and dictionary
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Web.Script.Serialization;

namespace Water.Util
{
    /// <summary>
    /// Turns the results of ajax methods into JSON text.
    /// </summary>
    public static class Convert
    {
        public static string ToStringFromPrimitive(object value)
        {
            // The invariant culture keeps 1.5 as "1.5" whatever the server's culture is; null
            // gives an empty string.
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string ToArrayStringFromEnumerable(IEnumerable enumerable)
        {
            ArrayList items = new ArrayList();
            // Items go to the serializer as they are, without the property-to-dictionary step that
            // the generic-list method uses.
            foreach (object item in enumerable)
                items.Add(item);
            return Serialize(items);
        }

        public static string ToJSONStringFromDictionary(IDictionary dictionary)
        {
            // Keys become strings in the invariant culture, and only top-level DBNull values
            // become null.
            return Serialize(ToDictionary(dictionary));
        }

        public static string ToJSONStringFromCustomObect(object obj)
        {
            // Only the top level becomes a dictionary; nested objects are left to the serializer.
            return Serialize(ToDictionary(obj));
        }

        public static string ToArrayJSONStringFromGenercList(object list)
        {
            List<object> items = new List<object>();
            // Each item becomes a dictionary of its properties, and a null item stays null in the
            // array. An argument that is not IEnumerable throws InvalidCastException.
            foreach (object item in (IEnumerable)list)
                items.Add(ToDictionary(item));
            return Serialize(items);
        }

        public static string ToJSONStringFromDataTable(DataTable table)
        {
            return ToJSONStringFromDataReader(table.CreateDataReader());
        }

        public static string ToJSONStringFromDataSet(DataSet dataSet)
        {
            // Only the first table is converted, and a DataSet with no tables throws.
            return ToJSONStringFromDataTable(dataSet.Tables[0]);
        }

        /// <summary>
        /// Reads the reader to its end and closes it: one object per row, column name to value.
        /// </summary>
        public static string ToJSONStringFromDataReader(IDataReader reader)
        {
            return Serialize(ReadRows(reader, true));
        }

        public static string ToArrayStringFromDataTable(DataTable table)
        {
            return ToArrayStringFromDataReader(table.CreateDataReader());
        }

        public static string ToArrayStringFromDataSet(DataSet dataSet)
        {
            return ToArrayStringFromDataTable(dataSet.Tables[0]);
        }

        /// <summary>
        /// Reads the reader to its end and closes it: one array of values per row.
        /// </summary>
        public static string ToArrayStringFromDataReader(IDataReader reader)
        {
            return Serialize(ReadRows(reader, false));
        }

        private static List<object> ReadRows(IDataReader reader, bool byName)
        {
            List<object> rows = new List<object>();
            // The reader is disposed when the rows are done, so it cannot be read again.
            using (reader)
            {
                while (reader.Read())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>();
                    // Both shapes are filled on every row and one is dropped. Columns ID and NAME
                    // with values 1 and "a" give {"ID":1,"NAME":"a"} or [1,"a"]. A repeated column
                    // name overwrites its earlier entry in the dictionary but keeps its own place
                    // in the array.
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = ToValue(reader.GetValue(i));
                        row[reader.GetName(i)] = values[i];
                    }
                    rows.Add(byName ? (object)row : values);
                }
            }
            return rows;
        }

        private static string Serialize(object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }

        private static object ToValue(object value)
        {
            return value == DBNull.Value ? null : value;
        }

        private static Dictionary<string, object> ToDictionary(IDictionary dictionary)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in dictionary)
                result[System.Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ToValue(entry.Value);
            return result;
        }

        private static Dictionary<string, object> ToDictionary(object obj)
        {
            if (obj == null) return null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped, because GetValue without index arguments would throw for
                // them; values here are not changed from DBNull.
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    result[property.Name] = property.GetValue(obj, null);
            }
            return result;
        }
    }
}
