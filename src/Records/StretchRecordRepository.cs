using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Records
{
    public class StretchRecordRepository
        : EfCoreRepository<IStretchDbContext, StretchRecord, Guid>,
            IStretchRecordRepository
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
            return (await GetQueryableAsync())
                .FirstOrDefault(x => x.DeviceNo == deviceNo && x.BridgeNo == bridgeNo);
        }

    }
}
