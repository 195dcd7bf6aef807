/*
 * Gives members a designer category whose display text comes from a GlobalizeDescriptionAttribute
 * keyed "Category_" plus the category name, so "Data" is looked up as "Category_Data".
 */
using System;
namespace Water.Web.Controls.Attribute
{
	[AttributeUsage(System.AttributeTargets.All)]
	internal sealed class WebCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		internal WebCategoryAttribute(string category)
			: base(category)
		{
		}
		/// <summary>
		/// Sharing CategoryAttribute's TypeId lets attribute collections treat both as one
		/// attribute kind.
		/// </summary>
		public override object TypeId
		{
			get
			{
				return typeof(System.ComponentModel.CategoryAttribute);
			}
		}
		/// <summary>
		/// 进行显示的本地化
		/// </summary>
		/// <param name="value">输入的显示值</param>
		/// <returns>本地化完字符串</returns>
		protected override string GetLocalizedString(string value)
		{
			GlobalizeDescriptionAttribute gda =
				new GlobalizeDescriptionAttribute("Category_" + value);
			return gda.Description;
		}
	}
}
