/*
 * Repository contract for reference-type entities: add, delete, and query with optional property
 * selector expressions passed as a params array.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Moonlit.Data
{
    public interface IRepository<TEntity> where TEntity:class 
    {
        void Add(TEntity entity);
        void Delete(TEntity entity);
        IQueryable<TEntity> GetQuery(params Expression<Func<TEntity, object>>[] propertySelectors);
    }
}
