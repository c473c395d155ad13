/*
 * One device's record on one bridge, with units, project, reason, treatment, result and
 * qualification. The mapping gives device, bridge, strength and closer name 64 characters and the
 * other texts 1024, and indexes bridge, qualification, time and tenant.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Stretch.Records;

public class StretchRecord : Entity<Guid>, IMultiTenant
{
    public string DeviceNo { get; set; }
    public string ContractingUnit { get; set; }
    public string SupervisionUnit { get; set; }
    public string Project { get; set; }
    public string Engineering { get; set; }
    public string BridgeNo { get; set; }
    public string Strength { get; set; }
    public string CloserName { get; set; }
    public string Reason { get; set; }
    public string TreatmentMethod { get; set; }
    public string Result { get; set; }
    public DateTime RecordTime { get; set; }
    public bool IsQualified { get; set; }
    public Guid? TenantId { get; set; }
}
