using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Records
{
    public class StretchDetailRepository
        : EfCoreRepository<IStretchDbContext, StretchDetail, Guid>,
            IStretchDetailRepository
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
            // ToList runs synchronously after the queryable is awaited, so the database round trip
            // blocks the calling thread.
            return (await GetQueryableAsync())
                .Where(x => x.RecordId == recordId)
                .ToList();
        }
        
        
        /// <summary>
        /// Returns the first match or null. If the device, bridge and hole repeat, which row comes
        /// back is undefined because there is no ordering.
        /// </summary>
        public async Task<StretchDetail> GetAsync(string deviceNo, string bridgeNo, string holeLocation)
        {
            return (await GetQueryableAsync())
                .FirstOrDefault(x => x.DeviceNo == deviceNo && x.BridgeNo == bridgeNo && x.HoleLocation== holeLocation);
        }
    }
}
