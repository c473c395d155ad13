/*
 * Serves temporary details through the base repository and sends the with-details query through
 * this type's include extension.
 */
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Stretch.EntityFrameworkCore;

namespace Zalvotia.Ics.Stretch.Records
{
    public static class StretchTemporaryDetailEfCoreQueryableExtensions
    {
        /// <summary>
        /// Whatever the flag, the query is returned as given, so no related data is added.
        /// </summary>
        public static IQueryable<StretchTemporaryDetail> IncludeDetails(this IQueryable<StretchTemporaryDetail> queryable, bool include = true)
        {
            if (!include)
            {
                return queryable;
            }

            return queryable
                ;
        }
    }

    public class StretchTemporaryDetailRepository : EfCoreRepository<IStretchDbContext, StretchTemporaryDetail, Guid>, IStretchTemporaryDetailRepository
    {
        public StretchTemporaryDetailRepository(IDbContextProvider<IStretchDbContext> dbContextProvider)
        : base(dbContextProvider)
        {

        }

        /// <summary>
        /// Callers of WithDetailsAsync get the plain queryable passed through IncludeDetails with
        /// its default flag, so the result has the same shape as GetQueryableAsync.
        /// </summary>
        public override async Task<IQueryable<StretchTemporaryDetail>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
