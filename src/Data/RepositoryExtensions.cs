/*
 * Filters queryables by an Id property, for one key or many.
 */
using System.Linq.Dynamic.Core;
namespace Moonlit.Data;

public static class RepositoryExtensions
{
    public static TEntity? ById<TEntity, TKey>(this IQueryable<TEntity> query, TKey key)
    {
        // Dynamic LINQ finds Id by name at runtime, and @0 binds key.
        var predicate = $"Id == @0";
        return query.Where(predicate, key).FirstOrDefault();
    }

    public static IQueryable<TEntity> ByIds<TEntity, TKey>(this IQueryable<TEntity> repo, IEnumerable<TKey> ids)
    where TEntity : class, IKeyObject<TKey>
    {
        // No ids gives an empty in-memory queryable, not a query on repo.
        if (!ids.Any())
            return new List<TEntity>().AsQueryable();

        return repo.Where(x => ids.Contains(x.Id));
    }
}
