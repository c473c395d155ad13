/*
 * Gives each test its own application on a fresh SQLite file in the temp folder, with one scope
 * for every resolve; Dispose ends the scope, then the application, then deletes the file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.Stretch.Example;

namespace Zalvotia.Ics.Stretch.Tests;

/// <summary>Starts the example's application over a new SQLite file and gives a scope.</summary>
public sealed class StretchTestApplication : IDisposable
{
    /// <summary>
    /// A new Guid name per instance keeps tests from sharing a database.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    private IAbpApplicationWithInternalServiceProvider _application;
    private IServiceScope _scope;

    public static async Task<StretchTestApplication> StartAsync()
    {
        var test = new StretchTestApplication();
        test._application = await StretchExampleModule.StartAsync(test._file);
        test._scope = test._application.ServiceProvider.CreateScope();
        return test;
    }

    /// <summary>
    /// All resolves go through the one scope, so scoped services are the same object on each call.
    /// </summary>
    public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose()
    {
        // The scope is disposed before the application that owns its provider, and the file is
        // deleted last.
        _scope.Dispose();
        _application.Dispose();
        File.Delete(_file);
    }
}
