/*
 * Lists one record's details by its id, empty when none match, and finds one detail by device,
 * bridge and hole location together, or null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Stretch.Records;

public interface IStretchDetailRepository : IRepository<StretchDetail, Guid>
{
    Task<List<StretchDetail>> GetAllList(Guid recordId);

    Task<StretchDetail> GetAsync(string deviceNo, string bridgeNo, string holeLocation);
}
