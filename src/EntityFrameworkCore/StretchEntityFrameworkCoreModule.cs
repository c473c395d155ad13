/*
 * Registers the stretch context with dependency injection and binds each entity to its custom
 * repository, which adds the device, bridge and hole lookups.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Stretch.Clients;
using Zalvotia.Ics.Stretch.Records;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

/// <summary>
/// DependsOn makes the domain and ABP EF Core modules initialise before this one.
/// </summary>
[DependsOn(
    typeof(StretchDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
    )]
public class StretchEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<StretchDbContext>(options =>
        {
            // Once an entity is bound to its custom repository, code that injects that entity's
            // repository gets the extra lookups.
            options.AddRepository<StretchRecord, StretchRecordRepository>();
            options.AddRepository<StretchDetail, StretchDetailRepository>();
            options.AddRepository<StretchClient, StretchClientRepository>();
            options.AddRepository<StretchTemporaryDetail, StretchTemporaryDetailRepository>();
        });
    }
}
