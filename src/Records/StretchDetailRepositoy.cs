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
        public async Task<List<StretchDetail>> GetAllList(Guid recordId)
        {
            var x = await GetQueryableAsync();
            // ToList runs the query synchronously. A record with no details gives an empty list.
            return x.Where(x => x.RecordId == recordId).ToList();
        }
        public async Task<StretchDetail> GetAsync(string deviceNo, string bridgeNo, string holeLocation)
        {
            var x = await GetQueryableAsync();
            // Returns null when nothing matches. With no ordering, if several rows share the
            // device, bridge and hole, which one is returned is not fixed.
            return x.FirstOrDefault(x => (x.DeviceNo == deviceNo && x.BridgeNo == bridgeNo && x.HoleLocation == holeLocation));
        }
    }
}
