// Stand-in for Volo.Abp.Ddd.Domain, which is not served here: the keyed entity base and the
// repository surface that this module's callers use.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        /// <summary>A Guid key is generated when the entity is inserted.</summary>
        public TKey Id { get; protected set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class
    {
        Task<List<TEntity>> GetListAsync();

        /// <summary>There is no unit of work here: the entity is saved at once.</summary>
        Task<TEntity> InsertAsync(TEntity entity);
    }
}
