using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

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
    public StretchDbContext(DbContextOptions<StretchDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// The base call has to come first so the framework's own conventions are applied before this
    /// module's tables are mapped.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);
        builder.ConfigureStretch();
    }
}
