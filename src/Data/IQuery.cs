/*
 * Query contract returning IQueryable, with expression selectors passed as params.
 */
using System.Linq.Expressions;

namespace Moonlit.Data
{
    public interface IQuery<TEntity> where TEntity : class
    {
        IQueryable<TEntity> GetQuery(params Expression<Func<TEntity, object>>[] propertySelectors);
    }
}
