/*
 * One hole of a record: RecordId points at its StretchRecord, while device, bridge and hole
 * location serve as lookup keys, each mapped to 64 characters.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Stretch.Records;

public class StretchDetail : Entity<Guid>, IMultiTenant
{
    public Guid RecordId { get; set; }
    public string DeviceNo { get; set; }
    public string BridgeNo { get; set; }
    public string HoleLocation { get; set; }
    public string Hole { get; set; }
    public Guid? TenantId { get; set; }
}
