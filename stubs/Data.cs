// Stand-in for Volo.Abp.Data, which is not served here: the connection string name and the data
// filter switch, written from this module's callers.
using System;
using System.Collections.Immutable;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute : Attribute
{
    public string Name { get; }

    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }
}

public interface IDataFilter
{
    IDisposable Disable<TFilter>() where TFilter : class;

    bool IsEnabled<TFilter>() where TFilter : class;
}

/// <summary>
/// Every filter is on until disabled; a disabling holds for the current async flow until its handle
/// is disposed.
/// </summary>
public class DataFilter : IDataFilter, ISingletonDependency
{
    private readonly AsyncLocal<ImmutableHashSet<Type>> _disabled = new();

    public IDisposable Disable<TFilter>() where TFilter : class
    {
        var before = _disabled.Value ?? ImmutableHashSet<Type>.Empty;
        _disabled.Value = before.Add(typeof(TFilter));
        return new DisposeAction(() => _disabled.Value = before);
    }

    public bool IsEnabled<TFilter>() where TFilter : class
    {
        return _disabled.Value?.Contains(typeof(TFilter)) != true;
    }
}
