// Stand-in for Volo.Abp.MultiTenancy, which is not served here: the tenant of an entity and the
// current tenant that the data filter compares it with.
using System;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    /// <summary>Null on the host side.</summary>
    Guid? Id { get; }

    /// <summary>Makes the tenant current for the async flow until the handle is disposed.</summary>
    IDisposable Change(Guid? id);
}

public class CurrentTenant : ICurrentTenant, ISingletonDependency
{
    private readonly AsyncLocal<Guid?> _id = new();

    public Guid? Id => _id.Value;

    public IDisposable Change(Guid? id)
    {
        var before = _id.Value;
        _id.Value = id;
        return new DisposeAction(() => _id.Value = before);
    }
}
