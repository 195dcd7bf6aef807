using System.Collections;
using System.Collections.Generic;

namespace Water.Web.JSON
{
    /// <summary>
    /// Keeps the options of a control's script and writes them as the body of a JavaScript object literal.
    /// </summary>
    public static class JSONSettingUtil
    {
        public static void SetHashtable(Hashtable hashtable, string key, object value)
        {
            hashtable[key] = value;
        }

        public static string ToKeyValue(Hashtable hashtable)
        {
            List<string> pairs = new List<string>();
            foreach (DictionaryEntry entry in hashtable)
            {
                object value = entry.Value is bool ? ((bool)entry.Value ? "true" : "false") : entry.Value;
                pairs.Add(entry.Key + ":" + value);
            }
            return string.Join(",", pairs.ToArray());
        }
    }
}
