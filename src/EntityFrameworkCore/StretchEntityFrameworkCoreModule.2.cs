using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.Stretch.Records;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Stretch.Clients;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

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
            options.AddRepository<StretchRecord, StretchRecordRepository>();
            options.AddRepository<StretchDetail, StretchDetailRepository>();

            options.AddRepository<StretchClient, StretchClientRepository>();
        });
    }
}
