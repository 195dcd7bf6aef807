/*
 * Holds a JSON object as an IDictionary, either given directly or produced by JavaScriptSerializer
 * from JSON text, and writes it back to text through Util.Convert.
 */
using System.Collections;
using System.Web.Script.Serialization;

namespace Water.Web.JSON
{
    /// <summary>
    /// A JSON object, made from an IDictionary or parsed from JSON text.
    /// </summary>
    public class JSONObject
    {
        private IDictionary dictionary;

        public JSONObject(IDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public JSONObject(string json)
        {
            // A JSON array or plain value does not deserialize to a dictionary, so the cast throws
            // for such text.
            this.dictionary = (IDictionary)new JavaScriptSerializer().DeserializeObject(json);
        }

        public IDictionary getDictionary()
        {
            return dictionary;
        }

        public override string ToString()
        {
            return Util.Convert.ToJSONStringFromDictionary(dictionary);
        }
    }
}
