/*
 * Maps the four stretch entities to tables named from a prefix and schema, and adds indexes on
 * tenant and lookup columns. The options start from the module constants, and an optional caller
 * action may then change them before any entity is mapped.
 */
using System;
using Zalvotia.Ics.Stretch.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;
public static class StretchDbContextModelCreatingExtensions
{
    public static void ConfigureStretch(
        this ModelBuilder builder,
        Action<StretchModelBuilderConfigurationOptions> optionsAction = null)
    {
        Check.NotNull(builder, nameof(builder));

        var options = new StretchModelBuilderConfigurationOptions(StretchDbProperties.DbTablePrefix, StretchDbProperties.DbSchema);

        // The action runs before the entity blocks, so a changed prefix reaches the record, detail
        // and client tables; prefix "X" gives "XStretchRecords".
        optionsAction?.Invoke(options);


        builder.Entity<StretchRecord>(b =>
        {
            b.ToTable(options.TablePrefix + "StretchRecords", options.Schema);

            // Applies ABP's conventions to the properties inherited from the entity's base class.
            b.ConfigureByConvention();

            // These indexes serve tenant filtering and record searches by time, qualification and
            // bridge.
            b.HasIndex(x => x.TenantId);
            b.HasIndex(x => x.RecordTime);
            b.HasIndex(x => x.IsQualified);
            b.HasIndex(x => x.BridgeNo);
        });
        builder.Entity<StretchDetail>(b =>
        {
            b.ToTable(options.TablePrefix + "StretchDetails", options.Schema);

            b.ConfigureByConvention();

            b.HasIndex(x => x.TenantId);
            // This index serves the lookup of all details for one record in the detail repository.
            b.HasIndex(x => x.RecordId);
        });
        builder.Entity<Clients.StretchClient>(b =>
        {
            b.ToTable(options.TablePrefix + "StretchClients", options.Schema);

            b.ConfigureByConvention();

            b.HasIndex(x => x.TenantId);
        });
        // This table reads its prefix and schema from the module constants rather than from the
        // options, so an options action does not rename it.
        builder.Entity<StretchTemporaryDetail>(b =>
        {
            //Configure table & schema name
            b.ToTable(StretchDbProperties.DbTablePrefix + "StretchTemporaryDetails", StretchDbProperties.DbSchema);

            b.ConfigureByConvention();
        });
    }
}
