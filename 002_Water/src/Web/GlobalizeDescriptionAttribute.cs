/*
 * Provides a description attribute whose constructor argument is a resource key; on the first read
 * it is replaced by the text the description resources give for the current thread's culture.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Water.Web
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class GlobalizeDescriptionAttribute : DescriptionAttribute
    {
        private bool _localized = false;
        public GlobalizeDescriptionAttribute(string resourcekey)
            : base(resourcekey)
        {
        }
        /// <summary>
        /// The text of the key, read from the description resources at the first call.
        /// </summary>
        public override string Description
        {
            get
            {
                if (!this._localized)
                {
                    // Later reads return the looked-up text, so the culture of the first read is
                    // kept for every later call.
                    DescriptionValue = Resources.Globalize.AssemblyResourceManager.DescriptionResource.GetString(DescriptionValue, Thread.CurrentThread.CurrentCulture);
                    _localized = true;
                }
                return base.Description;
            }
        }
    }
}
