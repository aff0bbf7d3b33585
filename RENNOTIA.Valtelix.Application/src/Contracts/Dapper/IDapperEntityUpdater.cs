/*
 * Updates one entity through expression selectors: a key selector picks a struct key, and the
 * params selectors name the fields to write.
 */
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Contracts.Dapper;

public interface IDapperEntityUpdater<TEntity, TKey> where TEntity : class
                                                     where TKey : struct
{
    Task UpdateEntityAsync(
        TEntity entity,
        Expression<Func<TEntity, TKey>> keySelector,
        params Expression<Func<TEntity, object>>[] fieldsToUpdate);
}
