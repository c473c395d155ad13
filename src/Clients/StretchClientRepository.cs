using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Ics.Stretch;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Clients
{
    public class StretchClientRepository
        : EfCoreRepository<IStretchDbContext, StretchClient, Guid>,
            IStretchClientRepository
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
            return (await GetQueryableAsync())
                .FirstOrDefault(x => x.DeviceNo == deviceNo);
        }

        /// <summary>
        /// Loads every client entity only to read its device number, so the cost grows with the
        /// table size.
        /// </summary>
        public async Task<string[]> GetDeviceNoArrayAsync()
        {
            // The coalesce never applies because ToArray does not return null. An empty table
            // already gives an empty array.
            return (await GetListAsync()).Select(item => item.DeviceNo).ToArray() ?? Array.Empty<string>();
        }

    }
}
