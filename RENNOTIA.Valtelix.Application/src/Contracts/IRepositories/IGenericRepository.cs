/*
 * Generic read contract for any class T, keyed by long code.
 */
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
public interface IGenericRepository<T> where T : class
{
    Task<T> GetAsync(long code);
    Task<T> GetAllAsync();
}
