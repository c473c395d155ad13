/*
 * Reads registered field devices. One lookup finds a device by its number across all tenants. A
 * second lookup lists the device numbers that the current tenant filter lets through.
 */
using System.Threading.Tasks;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Stretch.Clients
{
    public static class StretchClientEfCoreQueryableExtensions
    {
        public static IQueryable<StretchClient> IncludeDetails(this IQueryable<StretchClient> queryable, bool include = true)
        {
            // With either flag value, the query is returned unchanged.
            if (!include)
            {
                return queryable;
            }

            return queryable
                ;
        }
    }

    public class StretchClientRepository : EfCoreRepository<IStretchDbContext, StretchClient, Guid>, IStretchClientRepository
    {
        public StretchClientRepository(IDbContextProvider<IStretchDbContext> dbContextProvider)
        : base(dbContextProvider)
        {

        }
        public async Task<StretchClient> GetAsync(string deviceNo)
        {
            // The tenant filter is off only inside this block, so a device registered under any
            // tenant is found. The filter is restored when the block ends.
            using (DataFilter.Disable<IMultiTenant>())
            {
                // Returns null when no device has this number.
                return await FindAsync(x => x.DeviceNo == deviceNo);
            }
        }

        public async Task<string[]> GetDeviceNoArrayAsync()
        {
            // Loads whole client entities under the active filters, then projects their device
            // numbers in memory. An empty table gives an empty array.
            var clients = await GetListAsync();
            return clients.Select(item => item.DeviceNo).ToArray() ?? Array.Empty<string>();
        }
    }
}
