using System.Collections;

namespace Water.Web.JSON
{
	/// <summary>
	/// 这个类里面的成员可以方便地调用从object到JSON字符串的转换，或反过来。
	/// </summary>
	public sealed class JSONFacade
	{
		#region toJSON
		/// <summary>
		/// 将一个IDictionary转化为JSON字符串。
		/// </summary>
		/// <param name="idict">要转化的IDictionary</param>
		/// <returns>相应的JSON字符串。</returns>
		public static string toJSON( IDictionary idict )
		{
			// All conversion is done by JSONObject. This method adds no checks of its own, so null
			// or malformed input behaves as JSONObject defines.
			JSONObject jsobj = new JSONObject(idict);
			return jsobj.ToString();
		}
		#endregion

		#region fromJSON
		/// <summary>
		/// 将一个json字符串转换为一个IDictionary。
		/// </summary>
		/// <param name="sJSON">传入的json字符串。</param>
		/// <returns>返回的已赋值的IDictionary</returns>
		public static IDictionary fromJSON( string sJSON )
		{
			JSONObject jsobj = new JSONObject(sJSON);
			return jsobj.getDictionary();
		}

		#endregion
    }
}
