/*
 * Maps the four stretch entities to tables named from a prefix and schema, and adds indexes on
 * tenant and lookup columns. The options start from the module constants, and an optional caller
 * action may then change them before any entity is mapped.
 */
using System;
using Zalvotia.Ics.Stretch.Clients;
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
        // Throws at once on a null builder rather than failing later inside the entity
        // configuration.
        Check.NotNull(builder, nameof(builder));

        var options = new StretchModelBuilderConfigurationOptions(StretchDbProperties.DbTablePrefix, StretchDbProperties.DbSchema);

        // The action runs before the entity blocks, so a changed prefix reaches the record, detail
        // and client tables; prefix "X" gives "XStretchRecords".
        optionsAction?.Invoke(options);


        builder.Entity<StretchRecord>(b =>
        {
            // With a prefix of "Ics", for example, the table becomes "IcsStretchRecords" in the
            // configured schema.
            b.ToTable(options.TablePrefix + "StretchRecords", options.Schema);

            // Applies ABP's conventions to the properties inherited from the entity's base class.
            // Must run before the property limits below so the framework's convention mappings do
            // not replace them.
            b.ConfigureByConvention();

            // The device and bridge numbers here must fit the 64-character columns, the same
            // length used by the lookup fields in details.
            b.Property(x => x.DeviceNo).HasMaxLength(64);
            b.Property(x => x.ContractingUnit).HasMaxLength(1024);
            b.Property(x => x.SupervisionUnit).HasMaxLength(1024);
            b.Property(x => x.Project).HasMaxLength(1024);
            b.Property(x => x.Engineering).HasMaxLength(1024);
            b.Property(x => x.BridgeNo).HasMaxLength(64);
            b.Property(x => x.Strength).HasMaxLength(64);
            b.Property(x => x.CloserName).HasMaxLength(64);
            b.Property(x => x.Reason).HasMaxLength(1024);
            b.Property(x => x.TreatmentMethod).HasMaxLength(1024);
            b.Property(x => x.Result).HasMaxLength(1024);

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

            b.Property(x => x.DeviceNo).HasMaxLength(64);
            b.Property(x => x.BridgeNo).HasMaxLength(64);
            b.Property(x => x.HoleLocation).HasMaxLength(64);
            b.Property(x => x.Hole).HasMaxLength(64);

            b.HasIndex(x => x.TenantId);
            // This index serves the lookup of all details for one record in the detail repository.
            b.HasIndex(x => x.RecordId);
        });
        builder.Entity<StretchClient>(b =>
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
