using System.Linq;

namespace Zalvotia.Ics.Stretch.Records
{
    public static class StretchRecordEfCoreQueryableExtensions
    {
        /// <summary>
        /// The include flag has no effect; the queryable is passed through unchanged.
        /// </summary>
        public static IQueryable<StretchRecord> IncludeDetails(this IQueryable<StretchRecord> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
