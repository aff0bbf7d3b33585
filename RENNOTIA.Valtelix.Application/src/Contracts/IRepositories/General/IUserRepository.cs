/*
 * Declares the user contract. Writes cover the record, signature, thumbnail, password, web user id
 * and access key, and reads go by code, name, mobile, credentials, access key and portal key. It
 * adds paged and branch lists plus link, existence and duplicate checks. Many members take a
 * databaseName defaulting to an empty string.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IUserRepository
{
    Task InsertAsync(User entity);
    Task UpdateAsync(User entity);
    Task UpdateSignAsync(int code, byte[] sign);
    Task UpdatePicThumbAsync(int code, byte[] picThumb);
    Task UpdatePasswordAsync(int code, string password, string databaseName = "");
    Task UpdateWebUserIdAsync(int code, long webUserId, string databaseName = "");
    /// <summary>
    /// No key value is passed in, only the user code.
    /// </summary>
    Task UpdateAccessKeyAsync(int code);
    Task DeleteAsync(int code);
    Task<UserDto?> GetAsync(int? code, string? name = null, string? mobileNo = null, bool loadPicThumb = false, string databaseName = "");
    Task<UserLiteDto?> GetByPasswordAsync(string userName, string password, bool checkByUserName, string databaseName);
    Task<UserLiteDto?>GetByAccessKeyAsync(string accessKey, string databaseName);
    /// <summary>
    /// The portal key read takes an int webUserId, while UpdateWebUserIdAsync writes a long one.
    /// </summary>
    Task<UserLiteDto?>GetByPortalKeyAsync(int webUserId, string databaseName);
    Task<UserDto?> GetSystemAdminAsync();
    Task<int> GetCountAsync();
    Task<UserDto?> GetCloudFirstUserAsync(string databaseName);
    Task<IEnumerable<CodeNameModel>> GetRolesAsync(int code, string databaseName = "");
    /// <summary>
    /// name and mobileNo are required strings, isActive and databaseName are nullable, and pageNo
    /// defaults to -1.
    /// </summary>
    Task<ResultSet<UserDto>> GetAllAsync(
        string name,
        string mobileNo,
        bool? isActive = null,
        string? databaseName = null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1);
    Task<ResultSet<CodeNameModel>> GetAllInBranchAsync(long branchCode);
    Task<ResultSet<UserItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null, int pageNo = 1);
    Task<bool> HasLinkCorrespondentAsync(long correspondentCode);
    Task<bool> HasConnectiveUserAsync(string databaseName = "");
    Task<bool> HasLinkRoleAsync(long roleCode);
    Task<bool> IsPasswordCorrectasync(int code, string password, string databaseName = "");
    Task<bool> IsEntityExistsAsync(int code);
    /// <summary>
    /// Both duplicate checks take an optional user code alongside the value being checked.
    /// </summary>
    Task<bool> IsNameExistsAsync(string userName, int? code = null);
    Task<bool> IsMobileNoExistsAsync(string mobileNo, int? code = null);
    Task InsertLogAsync(string description, string operationName, string keyValue, string databaseName = "");
}
