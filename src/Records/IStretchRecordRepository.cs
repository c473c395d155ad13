/*
 * Finds one record by device and bridge together; null when either differs.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Stretch.Records;

public interface IStretchRecordRepository : IRepository<StretchRecord, Guid>
{
    Task<StretchRecord> GetAsync(string deviceNo, string bridgeNo);
}
