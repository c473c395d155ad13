using System.Threading.Tasks;
using Xunit;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.Tests;

public class ModuleTests
{
    [Fact]
    public async Task Module_binds_each_repository_and_finds_a_stored_client()
    {
        using var app = await StretchTestApplication.StartAsync();
        Assert.IsType<StretchRecordRepository>(app.Get<IStretchRecordRepository>());
        Assert.IsType<StretchDetailRepository>(app.Get<IStretchDetailRepository>());
        Assert.IsType<StretchTemporaryDetailRepository>(app.Get<IStretchTemporaryDetailRepository>());
        var clients = app.Get<IStretchClientRepository>();
        Assert.IsType<StretchClientRepository>(clients);

        await clients.InsertAsync(new StretchClient { DeviceNo = "D-1" });

        Assert.Equal("D-1", (await clients.GetAsync("D-1")).DeviceNo);
    }
}
