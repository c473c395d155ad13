/*
 * Declares the database surface the repositories depend on: four entity sets and the "Stretch"
 * connection string name.
 */
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

/// <summary>
/// This name must match the one on the concrete context so both resolve to the same database, and
/// repositories that resolve this interface use the same connection.
/// </summary>
[ConnectionStringName(StretchDbProperties.ConnectionStringName)]
public interface IStretchDbContext : IEfCoreDbContext
{
    DbSet<StretchRecord> StretchRecords { get; set; }
    DbSet<StretchDetail> StretchDetails { get; set; }
    DbSet<StretchClient> StretchClients { get; set; }
    DbSet<StretchTemporaryDetail> StretchTemporaryDetails { get; set; }
}
