// The example host: starts the module over a SQLite file, stores a client, a record and one detail
// per hole through the repositories, then prints what each lookup finds.
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Example;
using Zalvotia.Ics.Stretch.Records;

// Three values and at least one hole are needed: holes[0] is read at the end, so with only three
// arguments the hole list would be empty and that read would fail.
if (args.Length < 4)
{
    Console.WriteLine("usage: dotnet run --project example -- <sqlite-file> <deviceNo> <bridgeNo> <holeLocation>...");
    // Exit code 1 marks wrong usage and 0 a full run.
    return 1;
}

// The range takes every argument from the fourth on, so "db.sqlite D1 B1 H1 H2" gives device D1,
// bridge B1 and holes H1, H2.
var (deviceNo, bridgeNo, holes) = (args[1], args[2], args[3..]);
using var application = await StretchExampleModule.StartAsync(args[0]);
using var scope = application.ServiceProvider.CreateScope();
var clients = scope.ServiceProvider.GetRequiredService<IStretchClientRepository>();
var records = scope.ServiceProvider.GetRequiredService<IStretchRecordRepository>();
var details = scope.ServiceProvider.GetRequiredService<IStretchDetailRepository>();

await clients.InsertAsync(new StretchClient { DeviceNo = deviceNo });
// The returned record carries its generated key, which ties each detail below to it.
var record = await records.InsertAsync(new StretchRecord { DeviceNo = deviceNo, BridgeNo = bridgeNo, RecordTime = DateTime.Now });
foreach (var hole in holes)
{
    await details.InsertAsync(new StretchDetail { RecordId = record.Id, DeviceNo = deviceNo, BridgeNo = bridgeNo, HoleLocation = hole });
}

Console.WriteLine("client: " + (await clients.GetAsync(deviceNo)).DeviceNo);
Console.WriteLine("devices: " + string.Join(", ", await clients.GetDeviceNoArrayAsync()));
var found = await records.GetAsync(deviceNo, bridgeNo);
Console.WriteLine($"record: {found.DeviceNo} {found.BridgeNo}");
Console.WriteLine("holes: " + string.Join(", ", (await details.GetAllList(record.Id)).Select(d => d.HoleLocation)));
Console.WriteLine("detail: " + (await details.GetAsync(deviceNo, bridgeNo, holes[0])).HoleLocation);
return 0;
