/*
 * Creates and returns units of work, and gives their database name and connection.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
public interface IUnitOfWorkContext
{
    IUnitOfWork Create(string databaseName = "", bool isTransaction = true);
    IUnitOfWork GetUnitOfWork();
    string GetDatabaseName();

    System.Data.IDbConnection GetConnection();
}
