/*
 * Implements the shared interface on ABP's EF Core base, building its model from ABP's
 * configuration and then the stretch table mappings.
 */
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

/// <summary>
/// Must name the same connection string as the interface so both resolve to the same database.
/// </summary>
[ConnectionStringName(StretchDbProperties.ConnectionStringName)]
public class StretchDbContext : AbpDbContext<StretchDbContext>, IStretchDbContext
{
    public DbSet<StretchRecord> StretchRecords { get; set; }
    public DbSet<StretchDetail> StretchDetails { get; set; }
    public DbSet<StretchClient> StretchClients { get; set; }
    public DbSet<StretchTemporaryDetail> StretchTemporaryDetails { get; set; }

    public StretchDbContext(DbContextOptions<StretchDbContext> options)
        : base(options)
    {

    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // ABP's own configuration runs first, so its conventions are in place before the stretch
        // entities are mapped.
        base.OnModelCreating(builder);

        // No options action is passed here, so the module's default prefix and schema are used.
        builder.ConfigureStretch();
    }
}
