using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

/// <summary>
/// Must match the attribute on the concrete context so repositories that resolve this interface use
/// the same connection.
/// </summary>
[ConnectionStringName(StretchDbProperties.ConnectionStringName)]
public interface IStretchDbContext : IEfCoreDbContext
{
    DbSet<StretchRecord> StretchRecords { get; set; }
    DbSet<StretchDetail> StretchDetails { get; set; }

    DbSet<StretchClient> StretchClients { get; set; }
}
