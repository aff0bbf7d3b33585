/*
 * Declares server-level operations: database user name and server time, cloud database list,
 * extended properties, backup and restore, disk and media browsing, and database count and size.
 */
using RENNOTIA.Valtelix.Application.DTOs;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
public interface IMasterRepository
{
    Task<string> GetDbUserNameAsync(string databaseName);
    Task<string> GetDbDateTimeAsync();
    Task SetDbUserNameAsync(string databaseNam);

    Task<IEnumerable<string>> GetAllCloudDatabaseAsync();

    #region ExtendedProperty
    Task<string> GetExtendedPropertyAsync(string key);
    Task ClearExtendedPropertyAsync();
    Task UpdateExtendedPropertyAsync(string key, string value);
    #endregion ExtendedProperty

    #region restore & backup
    Task RestoreExtAsync(string path);
    Task RestoreBackupAsync(string path, string databaseName);
    /// <summary>
    /// Takes the target path, database, backup name and a compression flag. GenerateBackupNameAsync
    /// builds a name from the database name and extVersion.
    /// </summary>
    Task GenerateBackupAsync(string path, string databaseName, string backupName, bool isCompress);
    Task<string> GenerateBackupNameAsync(string databaseName, string extVersion);
    Task<bool> IsBackupTakenAsync(string databaseName);
    #endregion restore & backup

    #region disk
    Task<bool> IsPathExistsAsync(string path);
    Task<IEnumerable<PathContentDto>> GetPathContentAsync(string path);
    Task<IEnumerable<PathContentDto>> GetAvailableMediaAsync();
    /// <summary>
    /// Free space for a named drive comes back as a long, while GetDatabaseSizeAsync returns a
    /// string.
    /// </summary>
    Task<long> GetFreeDiskSpaceAsync(string driveName);
    Task<string> GetHostNameAsync();
    #endregion disk

    #region SQL
    Task<int> GetDatabaseCountAsync();
    Task<string> GetDatabaseSizeAsync(string databaseName);
    Task<string> GetLastBackupPathAsync(string databaseName);
    #endregion SQL

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
