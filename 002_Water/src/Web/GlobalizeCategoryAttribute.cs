/*
 * Gives designer properties a category whose text is read from the category resources by the
 * constructor's key in the current thread's culture; only the first GetLocalizedString call reads
 * the resource, and later calls defer to the base class.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Water.Web
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class GlobalizeCategoryAttribute : CategoryAttribute
    {
        private bool _localized = false;
        private string _key = null;
        public GlobalizeCategoryAttribute(string resourcekay)
            : base(resourcekay)
        {
            _key = resourcekay;
        }
        protected override string GetLocalizedString(string value)
        {
            // A missing resource entry yields null, which CategoryAttribute takes as no localized
            // text, so the raw key is kept.
            if (!this._localized)
            {
                //从解析资源文件取得分类属性的本地化字符串
                string localValue =
                    Resources.Globalize.AssemblyResourceManager.CategoryResource.GetString(_key, Thread.CurrentThread.CurrentCulture);

                _localized = true;
                return localValue;
            }
            return base.GetLocalizedString(value);
        }
        public override object TypeId
        {
            get
            {
                return typeof(System.ComponentModel.CategoryAttribute);
            }
        }
    }
}
