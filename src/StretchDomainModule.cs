/*
 * An ABP module with no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Stretch;

public class StretchDomainModule : AbpModule
{
}
