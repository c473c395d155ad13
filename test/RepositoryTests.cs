/*
 * Runs each repository against its own new SQLite file and checks lookups: clients are found by
 * device whatever their tenant but listed only for the current tenant, records match on device and
 * bridge together, details are listed per record and match on all three keys, and a temporary
 * detail comes back through the base list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.MultiTenancy;
using Xunit;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.Tests;

public class RepositoryTests
{
    [Fact]
    public async Task Clients_are_found_across_tenants_but_listed_for_the_current_tenant_only()
    {
        using var app = await StretchTestApplication.StartAsync();
        var clients = app.Get<IStretchClientRepository>();
        var tenantId = Guid.NewGuid();
        // HOST-1 has no tenant, so it belongs to the host side, where no tenant is current.
        await clients.InsertAsync(new StretchClient { DeviceNo = "HOST-1" });
        await clients.InsertAsync(new StretchClient { DeviceNo = "TENANT-1", TenantId = tenantId });

        // Found although its tenant is not current, so this lookup is not limited to the current
        // tenant.
        Assert.Equal("TENANT-1", (await clients.GetAsync("TENANT-1")).DeviceNo);
        Assert.Null(await clients.GetAsync("UNKNOWN"));
        // With no tenant current the filter keeps only rows whose TenantId is null, here HOST-1.
        Assert.Equal(new[] { "HOST-1" }, await clients.GetDeviceNoArrayAsync());
        // The tenant stays current until the using block ends, then the host side is current
        // again.
        using (app.Get<ICurrentTenant>().Change(tenantId))
        {
            Assert.Equal(new[] { "TENANT-1" }, await clients.GetDeviceNoArrayAsync());
        }
    }

    [Fact]
    public async Task Record_is_found_by_device_and_bridge()
    {
        using var app = await StretchTestApplication.StartAsync();
        var records = app.Get<IStretchRecordRepository>();
        var stored = await records.InsertAsync(new StretchRecord { DeviceNo = "D-1", BridgeNo = "B-1" });
        await records.InsertAsync(new StretchRecord { DeviceNo = "D-2", BridgeNo = "B-2" });

        Assert.Equal(stored.Id, (await records.GetAsync("D-1", "B-1")).Id);
        // Device of the first record with the bridge of the second matches nothing.
        Assert.Null(await records.GetAsync("D-1", "B-2"));
    }

    [Fact]
    public async Task Details_are_listed_per_record_and_found_by_device_bridge_and_hole()
    {
        using var app = await StretchTestApplication.StartAsync();
        var details = app.Get<IStretchDetailRepository>();
        // The details point at a Guid with no stored record, which the inserts accept.
        var recordId = Guid.NewGuid();
        await details.InsertAsync(new StretchDetail { RecordId = recordId, DeviceNo = "D-1", BridgeNo = "B-1", HoleLocation = "H-1" });
        await details.InsertAsync(new StretchDetail { RecordId = recordId, DeviceNo = "D-1", BridgeNo = "B-1", HoleLocation = "H-2" });
        await details.InsertAsync(new StretchDetail { RecordId = Guid.NewGuid(), DeviceNo = "D-2", BridgeNo = "B-2", HoleLocation = "H-3" });

        // Sorted so the check does not depend on the order GetAllList returns.
        Assert.Equal(new[] { "H-1", "H-2" }, (await details.GetAllList(recordId)).Select(d => d.HoleLocation).OrderBy(h => h));
        Assert.Empty(await details.GetAllList(Guid.NewGuid()));
        Assert.Equal("H-2", (await details.GetAsync("D-1", "B-1", "H-2")).HoleLocation);
        // Each of these lookups changes one key of a stored detail, so each must give null.
        Assert.Null(await details.GetAsync("D-2", "B-1", "H-1"));
        Assert.Null(await details.GetAsync("D-1", "B-2", "H-1"));
        Assert.Null(await details.GetAsync("D-1", "B-1", "H-3"));
    }

    [Fact]
    public async Task Temporary_details_come_back_through_the_repository()
    {
        using var app = await StretchTestApplication.StartAsync();
        var temporaryDetails = app.Get<IStretchTemporaryDetailRepository>();
        var stored = await temporaryDetails.InsertAsync(new StretchTemporaryDetail());

        // Assert.Single fails unless exactly one row exists and returns it for the key check.
        Assert.Equal(stored.Id, Assert.Single(await temporaryDetails.GetListAsync()).Id);
    }
}
