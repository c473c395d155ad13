/*
 * Starts the example application on a fresh SQLite file and checks the module's wiring and
 * mapping: each repository answers both its own interface and the generic IRepository, the context
 * and its interface resolve to one object, tables take the Ics prefix, and columns get their
 * lengths and indexes. A bare ModelBuilder then shows that a custom prefix renames every table but
 * the temporary details, and that a null builder is refused.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.Tests;

public class ModuleTests
{
    [Fact]
    public async Task Module_binds_each_entity_to_its_repository_and_shares_the_context()
    {
        using var app = await StretchTestApplication.StartAsync();
        Assert.IsType<StretchClientRepository>(app.Get<IStretchClientRepository>());
        Assert.IsType<StretchClientRepository>(app.Get<IRepository<StretchClient, Guid>>());
        Assert.IsType<StretchRecordRepository>(app.Get<IStretchRecordRepository>());
        Assert.IsType<StretchRecordRepository>(app.Get<IRepository<StretchRecord, Guid>>());
        Assert.IsType<StretchDetailRepository>(app.Get<IStretchDetailRepository>());
        Assert.IsType<StretchDetailRepository>(app.Get<IRepository<StretchDetail, Guid>>());
        Assert.IsType<StretchTemporaryDetailRepository>(app.Get<IStretchTemporaryDetailRepository>());
        Assert.IsType<StretchTemporaryDetailRepository>(app.Get<IRepository<StretchTemporaryDetail, Guid>>());
        // Both are resolved from the test's one scope, so a scoped registration gives the same
        // object for each.
        Assert.Same(app.Get<StretchDbContext>(), app.Get<IStretchDbContext>());
    }

    [Fact]
    public async Task Mapping_names_tables_and_sets_column_lengths_and_indexes()
    {
        using var app = await StretchTestApplication.StartAsync();
        var model = app.Get<StretchDbContext>().Model;
        string Table<T>() => model.FindEntityType(typeof(T)).GetTableName();
        int? Length<T>(string property) => model.FindEntityType(typeof(T)).FindProperty(property).GetMaxLength();
        // Each index must cover exactly one property, since Single throws otherwise; the names are
        // sorted and comma-joined, so a client mapping with only a tenant index gives "TenantId".
        string Indexes<T>() => string.Join(",", model.FindEntityType(typeof(T)).GetIndexes()
            .Select(i => i.Properties.Single().Name).OrderBy(n => n));

        Assert.Equal("IcsStretchRecords", Table<StretchRecord>());
        Assert.Equal("IcsStretchDetails", Table<StretchDetail>());
        Assert.Equal("IcsStretchClients", Table<StretchClient>());
        Assert.Equal("IcsStretchTemporaryDetails", Table<StretchTemporaryDetail>());
        // Codes and names are 64 characters long, the descriptive texts below 1024.
        foreach (var property in new[] { "DeviceNo", "BridgeNo", "Strength", "CloserName" })
        {
            Assert.Equal(64, Length<StretchRecord>(property));
        }
        foreach (var property in new[] { "ContractingUnit", "SupervisionUnit", "Project", "Engineering", "Reason", "TreatmentMethod", "Result" })
        {
            Assert.Equal(1024, Length<StretchRecord>(property));
        }
        foreach (var property in new[] { "DeviceNo", "BridgeNo", "HoleLocation", "Hole" })
        {
            Assert.Equal(64, Length<StretchDetail>(property));
        }
        // The expected strings are in alphabetical order because Indexes sorts the names.
        Assert.Equal("BridgeNo,IsQualified,RecordTime,TenantId", Indexes<StretchRecord>());
        Assert.Equal("RecordId,TenantId", Indexes<StretchDetail>());
        Assert.Equal("TenantId", Indexes<StretchClient>());
    }

    [Fact]
    public void Mapping_options_rename_all_tables_but_the_temporary_details()
    {
        // A bare ModelBuilder with no context runs only the ConfigureStretch extension, so just
        // its own naming is checked.
        var builder = new ModelBuilder();
        builder.ConfigureStretch(options => options.TablePrefix = "X");
        string Table<T>() => builder.Model.FindEntityType(typeof(T)).GetTableName();

        Assert.Equal("XStretchRecords", Table<StretchRecord>());
        Assert.Equal("XStretchDetails", Table<StretchDetail>());
        Assert.Equal("XStretchClients", Table<StretchClient>());
        Assert.Equal("IcsStretchTemporaryDetails", Table<StretchTemporaryDetail>());
        // The extension checks its builder argument before using it.
        Assert.Throws<ArgumentNullException>(() => ((ModelBuilder)null).ConfigureStretch());
    }
}
