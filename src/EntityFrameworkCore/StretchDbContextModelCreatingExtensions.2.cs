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

        var options = new StretchModelBuilderConfigurationOptions(
            StretchDbProperties.DbTablePrefix,
            StretchDbProperties.DbSchema
        );

        // Runs after the defaults are set, so a caller can override the prefix or schema before
        // any table is named.
        optionsAction?.Invoke(options);

        builder.Entity<StretchRecord>(b =>
        {
            // With a prefix of "Ics", for example, the table becomes "IcsStretchRecords" in the
            // configured schema.
            b.ToTable(options.TablePrefix + "StretchRecords", options.Schema);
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
        });

        builder.Entity<StretchDetail>(b =>
        {
            b.ToTable(options.TablePrefix + "StretchDetails", options.Schema);
            b.ConfigureByConvention();

            b.Property(x => x.DeviceNo).HasMaxLength(64);
            b.Property(x => x.BridgeNo).HasMaxLength(64);
            b.Property(x => x.HoleLocation).HasMaxLength(64);
            b.Property(x => x.Hole).HasMaxLength(64);
            
        });

        builder.Entity<StretchClient>(b =>
        {
            b.ToTable(options.TablePrefix + "StretchClients", options.Schema);
            b.ConfigureByConvention();
        });
    }
}
