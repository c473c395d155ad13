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
        /// <summary>
        /// The include flag has no effect; the queryable is returned as is.
        /// </summary>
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

        /// <summary>
        /// Returns null when no client has this device number. With duplicates, the first row found
        /// is returned.
        /// </summary>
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

        /// <summary>
        /// Loads every client entity only to read its device number, so the cost grows with the
        /// table size.
        /// </summary>
        public async Task<string[]> GetDeviceNoArrayAsync()
        {
            // Loads whole client entities under the active filters, then projects their device
            // numbers in memory. An empty table gives an empty array.
            // The coalesce never applies because ToArray does not return null.
            var clients = await GetListAsync();
            return clients.Select(item => item.DeviceNo).ToArray() ?? Array.Empty<string>();
        }
    }
}
