/*
 * Looks up one client by device number across tenants, or null, and lists only the current
 * tenant's device numbers.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Stretch.Clients;

public interface IStretchClientRepository : IRepository<StretchClient, Guid>
{
    Task<StretchClient> GetAsync(string deviceNo);

    Task<string[]> GetDeviceNoArrayAsync();
}
