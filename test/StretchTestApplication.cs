using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Tests;

[DependsOn(typeof(StretchEntityFrameworkCoreModule))]
public class StretchTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options =>
            options.Configure((builder, connectionString) => builder.UseSqlite(connectionString)));
    }
}

/// <summary>Starts the application over a new SQLite file, with the schema created, and gives a scope.</summary>
public sealed class StretchTestApplication : IDisposable
{
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    private IAbpApplicationWithInternalServiceProvider _application;
    private IServiceScope _scope;

    public static async Task<StretchTestApplication> StartAsync()
    {
        var test = new StretchTestApplication();
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ConnectionStrings:" + StretchDbProperties.ConnectionStringName] = "Data Source=" + test._file,
            ["Abp:Telemetry:IsEnabled"] = "false"
        }).Build();
        test._application = await AbpApplicationFactory.CreateAsync<StretchTestModule>(
            options => options.Services.ReplaceConfiguration(configuration));
        await test._application.InitializeAsync();
        test._scope = test._application.ServiceProvider.CreateScope();
        await test.Get<StretchDbContext>().Database.EnsureCreatedAsync();
        return test;
    }

    public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose()
    {
        _scope.Dispose();
        _application.Dispose();
        File.Delete(_file);
    }
}
