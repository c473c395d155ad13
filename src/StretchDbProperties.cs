/*
 * Connection string name, table prefix Ics and no schema for the module's tables.
 */
namespace Zalvotia.Ics.Stretch;

public static class StretchDbProperties
{
    public const string ConnectionStringName = "Stretch";

    public const string DbTablePrefix = "Ics";

    public const string DbSchema = null;
}
