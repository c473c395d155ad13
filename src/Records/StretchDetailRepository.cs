/*
 * Queries measurement details in two ways: all rows for one record, or the first row matching a
 * device, bridge and hole position. Both start from the base repository's queryable, so ABP's data
 * filters, such as the tenant filter, apply.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;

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
            if (!include)
            {
                return queryable;
            }

            return queryable
                ;
        }
    }

    public class StretchDetailRepository : EfCoreRepository<IStretchDbContext, StretchDetail, Guid>, IStretchDetailRepository
    {
        public StretchDetailRepository(IDbContextProvider<IStretchDbContext> dbContextProvider)
        : base(dbContextProvider)
        {

        }

        /// <summary>
        /// Returns every detail row for one record in no set order, and an empty list when the
        /// record has none.
        /// </summary>
        public async Task<List<StretchDetail>> GetAllList(Guid recordId)
        {
            var queryable = await GetQueryableAsync();
            // ToList runs the query synchronously, so the database round trip blocks the calling
            // thread. A record with no details gives an empty list.
            return queryable.Where(x => x.RecordId == recordId).ToList();
        }
        public async Task<StretchDetail> GetAsync(string deviceNo, string bridgeNo, string holeLocation)
        {
            var queryable = await GetQueryableAsync();
            // Returns null when nothing matches. With no ordering, if several rows share the
            // device, bridge and hole, which one is returned is not fixed.
            return queryable.FirstOrDefault(x => (x.DeviceNo == deviceNo && x.BridgeNo == bridgeNo && x.HoleLocation == holeLocation));
        }
    }
}
