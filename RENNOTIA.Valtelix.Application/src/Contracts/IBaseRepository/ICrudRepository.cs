using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;

/// <summary>
/// Reads the rows that match a predicate. The predicate is turned into the WHERE clause; aliasMap
/// names the table alias or column each member is read from.
/// </summary>
public interface IReadRepository<T> where T : class
{
    Task<IEnumerable<T>> GetAsync(Expression<Func<T, bool>> predicate, Dictionary<string, string>? aliasMap = null);
}

/// <summary>
/// Read, update and delete by an identity of type U, with an insert that returns nothing (the
/// repository sets the new key on the entity).
/// </summary>
public interface ICrudRepository<T, U> :
    IInsertRepository<T>,
    IReadRepository<T>,
    IUpdateRepository<T>,
    IDeleteByIdentityRepository<U>
    where T : class
    where U : struct
{
}

/// <summary>
/// Read, update and delete by an identity of type U, with an insert that returns the new identity.
/// </summary>
public interface ICrudByIdentityRepository<T, U> :
    IInsertRepositoryWithKey<T, U>,
    IReadRepository<T>,
    IUpdateRepository<T>,
    IDeleteByIdentityRepository<U>
    where T : class
    where U : struct
{
}
