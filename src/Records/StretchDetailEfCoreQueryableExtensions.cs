using System.Linq;

namespace Zalvotia.Ics.Stretch.Records
{
    public static class StretchDetailEfCoreQueryableExtensions
    {
        /// <summary>
        /// The include flag has no effect; the query comes back unchanged because this entity has
        /// no navigation properties to load.
        /// </summary>
        public static IQueryable<StretchDetail> IncludeDetails(this IQueryable<StretchDetail> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
