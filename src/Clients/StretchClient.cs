/*
 * Guid-keyed client holding a device number and a tenant, null for the host side.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Stretch.Clients;

public class StretchClient : Entity<Guid>, IMultiTenant
{
    public string DeviceNo { get; set; }

    public Guid? TenantId { get; set; }
}
