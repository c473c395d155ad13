using System.Linq;

namespace Zalvotia.Ics.Stretch.Clients
{
    public static class StretchClientEfCoreQueryableExtensions
    {
        /// <summary>
        /// The include flag has no effect; the queryable is returned as is.
        /// </summary>
        public static IQueryable<StretchClient> IncludeDetails(this IQueryable<StretchClient> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
