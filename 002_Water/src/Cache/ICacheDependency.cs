/*
 * Declares one method returning an ASP.NET AggregateCacheDependency for cache entries.
 */
namespace Water.Cache
{
    using System.Runtime.CompilerServices;
    using System.Web.Caching;

    public interface ICacheDependency
    {
        AggregateCacheDependency GetDependency();
    }
}
