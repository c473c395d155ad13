/*
 * Carries the table prefix and schema for the model mapping and passes both unchanged to ABP's
 * base options.
 */
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Stretch.EntityFrameworkCore;

public class StretchModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
{
    /// <summary>
    /// An empty prefix and a null schema leave table names bare and in the provider's default
    /// schema.
    /// </summary>
    public StretchModelBuilderConfigurationOptions(
    string tablePrefix = "",
    string schema = null)
    : base(
        tablePrefix,
        schema
    )
    {

    }
}
