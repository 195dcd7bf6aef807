using System.Resources;

namespace Water.Resources.Globalize
{
    /// <summary>
    /// The embedded resource sets that the globalized attributes look their keys up in.
    /// </summary>
    internal static class AssemblyResourceManager
    {
        internal static ResourceManager CategoryResource
        {
            get { return Globalize.CategoryResource.ResourceManager; }
        }

        internal static ResourceManager DescriptionResource
        {
            get { return Globalize.DescriptionResource.ResourceManager; }
        }
    }
}
