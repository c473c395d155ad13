using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Example;

/// <summary>The host module: it loads the stretch module and picks SQLite as the provider.</summary>
[DependsOn(typeof(StretchEntityFrameworkCoreModule))]
public class StretchExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options =>
            options.Configure((builder, connectionString) => builder.UseSqlite(connectionString)));
    }

    /// <summary>
    /// Starts the application over the SQLite file, with ABP's telemetry off, and creates the schema
    /// when the file has none.
    /// </summary>
    public static async Task<IAbpApplicationWithInternalServiceProvider> StartAsync(string sqliteFile)
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ConnectionStrings:" + StretchDbProperties.ConnectionStringName] = "Data Source=" + sqliteFile,
            ["Abp:Telemetry:IsEnabled"] = "false"
        }).Build();
        var application = await AbpApplicationFactory.CreateAsync<StretchExampleModule>(
            options => options.Services.ReplaceConfiguration(configuration));
        await application.InitializeAsync();
        using var scope = application.ServiceProvider.CreateScope();
        await scope.ServiceProvider.GetRequiredService<StretchDbContext>().Database.EnsureCreatedAsync();
        return application;
    }
}
