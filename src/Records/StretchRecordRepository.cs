/*
 * Finds a tensioning record by device number and bridge number through the base repository's
 * filtered queryable.
 */
using System.Threading.Tasks;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Records
{
    public static class StretchRecordEfCoreQueryableExtensions
    {
        /// <summary>
        /// The include flag has no effect; the queryable is passed through unchanged.
        /// </summary>
        public static IQueryable<StretchRecord> IncludeDetails(this IQueryable<StretchRecord> queryable, bool include = true)
        {
            if (!include)
            {
                return queryable;
            }

            return queryable
                ;
        }
    }
    public class StretchRecordRepository : EfCoreRepository<IStretchDbContext, StretchRecord, Guid>, IStretchRecordRepository
    {
        public StretchRecordRepository(IDbContextProvider<IStretchDbContext> dbContextProvider)
        : base(dbContextProvider)
        {

        }

        /// <summary>
        /// Matches only on device and bridge and returns null when nothing is found. If a pair
        /// matches several records, the one returned is arbitrary.
        /// </summary>
        public async Task<StretchRecord> GetAsync(string deviceNo, string bridgeNo)
        {
            var queryable = await GetQueryableAsync();
            // Returns null when no record matches. With no ordering, if several records share the
            // pair, which one is returned is not fixed. The bridge number column is indexed in the
            // model.
            return queryable.FirstOrDefault(x => (x.DeviceNo == deviceNo &&x.BridgeNo== bridgeNo));
        }
    }
}
