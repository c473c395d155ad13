// Stand-in for Volo.Abp.EntityFrameworkCore, which is not served here: the context base, its
// registration, the model conventions and the repository base that this module calls, handing the
// database work to Microsoft.EntityFrameworkCore.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public interface IDbContextProvider<TDbContext>
    {
        Task<TDbContext> GetDbContextAsync();
    }

    public class DbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
    {
        private readonly TDbContext _dbContext;

        public DbContextProvider(TDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Always hands back the one context injected from the scope; ABP's own provider takes the
        /// context from the current unit of work, which this stub does not model.
        /// </summary>
        public Task<TDbContext> GetDbContextAsync() => Task.FromResult(_dbContext);
    }

    /// <summary>
    /// Puts the tenant filter on every IMultiTenant entity. Whether the filter is on, and the current
    /// tenant, are read when a query runs.
    /// </summary>
    public abstract class AbpDbContext<TDbContext> : DbContext, IEfCoreDbContext
        where TDbContext : DbContext
    {
        private readonly IDataFilter _dataFilter;
        private readonly ICurrentTenant _currentTenant;

        protected AbpDbContext(DbContextOptions<TDbContext> options)
            : base(options)
        {
            var services = options.FindExtension<CoreOptionsExtension>()?.ApplicationServiceProvider;
            _dataFilter = services?.GetService<IDataFilter>();
            _currentTenant = services?.GetService<ICurrentTenant>();
        }

        /// <summary>
        /// Without the application's provider the filter counts as on and the tenant as the host;
        /// ABP's context gets both through its lazy service provider instead.
        /// </summary>
        protected bool IsMultiTenantFilterEnabled => _dataFilter?.IsEnabled<IMultiTenant>() ?? true;

        protected Guid? CurrentTenantId => _currentTenant?.Id;

        /// <summary>
        /// Only the tenant filter is added here; ABP's context also adds a soft-delete filter for
        /// ISoftDelete entities.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder builder)
        {
            var configure = typeof(AbpDbContext<TDbContext>)
                .GetMethod(nameof(ConfigureMultiTenantFilter), BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var type in builder.Model.GetEntityTypes().Select(t => t.ClrType).ToList())
            {
                if (typeof(IMultiTenant).IsAssignableFrom(type))
                {
                    configure.MakeGenericMethod(type).Invoke(this, new object[] { builder });
                }
            }
        }

        private void ConfigureMultiTenantFilter<TEntity>(ModelBuilder builder)
            where TEntity : class, IMultiTenant
        {
            builder.Entity<TEntity>().HasQueryFilter(e => !IsMultiTenantFilterEnabled || e.TenantId == CurrentTenantId);
        }
    }

    /// <summary>The host picks the provider: the action gets the builder and the connection string.</summary>
    public class AbpDbContextOptions
    {
        internal Action<DbContextOptionsBuilder, string> Provider { get; private set; }

        public void Configure(Action<DbContextOptionsBuilder, string> provider)
        {
            Provider = provider;
        }
    }

    public class AbpDbContextRegistrationOptions
    {
        private readonly IServiceCollection _services;

        public AbpDbContextRegistrationOptions(IServiceCollection services)
        {
            _services = services;
        }

        /// <summary>The repository answers for each interface it implements, IRepository among them.</summary>
        public void AddRepository<TEntity, TRepository>() where TRepository : class
        {
            foreach (var type in typeof(TRepository).GetInterfaces())
            {
                _services.AddTransient(type, CreateRepository<TRepository>);
            }
        }

        private static object CreateRepository<TRepository>(IServiceProvider services)
        {
            var repository = ActivatorUtilities.CreateInstance<TRepository>(services);
            // In place of property injection, which Microsoft's container does not do.
            typeof(TRepository).GetProperty("DataFilter")?.SetValue(repository, services.GetRequiredService<IDataFilter>());
            return repository;
        }
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the context, with the connection string named by its [ConnectionStringName], and
        /// its context interfaces as the same instance in a scope.
        /// </summary>
        public static IServiceCollection AddAbpDbContext<TDbContext>(
            this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions> optionsBuilder = null)
            where TDbContext : DbContext
        {
            var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name;
            services.AddDbContext<TDbContext>((provider, builder) =>
                provider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.Provider?.Invoke(
                    builder, provider.GetRequiredService<IConfiguration>().GetConnectionString(name)));
            foreach (var type in typeof(TDbContext).GetInterfaces().Where(typeof(IEfCoreDbContext).IsAssignableFrom))
            {
                services.AddScoped(type, provider => provider.GetRequiredService<TDbContext>());
            }

            optionsBuilder?.Invoke(new AbpDbContextRegistrationOptions(services));
            return services;
        }
    }

    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public class AbpModelBuilderConfigurationOptions
    {
        public string TablePrefix { get; set; }

        public string Schema { get; set; }

        public AbpModelBuilderConfigurationOptions(string tablePrefix, string schema)
        {
            TablePrefix = tablePrefix;
            Schema = schema;
        }
    }

    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>Maps the key of the entity base and, on an IMultiTenant entity, its tenant column.</summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            b.HasKey("Id");
            if (typeof(IMultiTenant).IsAssignableFrom(b.Metadata.ClrType))
            {
                b.Property(nameof(IMultiTenant.TenantId)).HasColumnName(nameof(IMultiTenant.TenantId));
            }
        }
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public abstract class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : class
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public IDataFilter DataFilter { get; set; }

        protected EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        public async Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            return (await _dbContextProvider.GetDbContextAsync()).Set<TEntity>();
        }

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync()
        {
            return GetQueryableAsync();
        }

        public async Task<List<TEntity>> GetListAsync()
        {
            return await (await WithDetailsAsync()).ToListAsync();
        }

        /// <summary>The first entity that matches, or null.</summary>
        public async Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate)
        {
            // Returns the first match, where ABP's FindAsync uses SingleOrDefault and throws when
            // more than one entity matches.
            return await (await WithDetailsAsync()).FirstOrDefaultAsync(predicate);
        }

        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            var dbContext = await _dbContextProvider.GetDbContextAsync();
            dbContext.Set<TEntity>().Add(entity);
            // ABP saves here only when autoSave is passed or the unit of work completes.
            await dbContext.SaveChangesAsync();
            return entity;
        }
    }
}
