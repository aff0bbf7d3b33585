/*
 * Small single-operation repository contracts: delete by a struct identity or by entity, insert
 * with or without returning a struct key, and update. Deletes and update report success as a bool.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;

public interface IDeleteByIdentityRepository<U>
    where U : struct
{
    Task<bool> DeleteByIdentityAsync(U identity);
}

public interface IDeleteRepostory<T> where T : class
{
    Task<bool> DeleteAsync(T entity);
}

public interface IInsertRepositoryWithKey<T, IKey> where IKey : struct
{
    Task<IKey> InsertAsync(T entity);
}
public interface IInsertRepository<T> where T : class
{
    Task InsertAsync(T entity);
}
public interface IUpdateRepository<T> where T : class
{
    Task<bool> UpdateAsync(T entity);
}
