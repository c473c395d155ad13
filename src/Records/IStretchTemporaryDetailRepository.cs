/*
 * Temporary detail repository adding nothing to the base repository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Stretch.Records;

public interface IStretchTemporaryDetailRepository : IRepository<StretchTemporaryDetail, Guid>
{
}
