/*
 * Declares one part of a partial repository contract that combines three parameterless server-side
 * calls, configuration and version reads, lookup lists for places and guilds, banner and
 * database-change listings, and poll reads and updates. The list members return ResultSet
 * wrappers, and the poll question read returns a plain sequence.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;

public partial interface IExtendedRepository
{
    /// <summary>
    /// The three parameterless calls return a bare Task, so a caller learns of a failure only when
    /// the awaited task faults.
    /// </summary>
    Task SetTrustWorthOnAsync();

    Task AlterAuthorizationAsync();

    Task EnableCLRAsync();

    Task<string> GetCpuIdAsync(string key);

    Task<DTOs.Common.DbConfigurationDto> GetDbConfigurationAsync();

    Task<DTOs.Extended.ExtVersionDto> GetExtVersionAsync();

    /// <summary>
    /// Unlike the province and country lookups, this one takes a page number, defaulting to 1, and
    /// an optional province code.
    /// </summary>
    Task<ResultSet<DTOs.Common.CityDto>> GetCityItemsAsync(int? provinceCode = null, string? search = null, string? selectedCode = null, int pageNo = 1);

    Task<ResultSet<DTOs.Common.ProvinceDto>> GetProvinceItemsAsync(string? search = null, string? selectedCode = null);

    Task<ResultSet<CodeNameModel>> GetCountryItemsAsync(string? search = null, string? selectedCode = null);

    Task<ResultSet<CodeNameModel>> GetGuildItemsAsync();

    Task<ResultSet<DTOs.Common.BannerDto>> GetAllBannerAsync(string lockSerial, string username, string filter, string sort, int pageNo = 0);

    Task<ResultSet<DTOs.Common.Database.DatabaseChangeDto>> GetAllDatabseChangeAsync(string databaseName, bool hasSrcs = false, bool showEbtal = false);

    Task UpdatePollAsync(PollHeader entity);

    Task<IEnumerable<QuestionDto>> GetAllPollQuestionAsync(byte headerCode);

    Task<CodeNameModel> GetActivePollAsync(string lockId, int userCode, string currentDateFa);

    Task<ResultSet<DTOs.Extended.VersionChangeDto>> GetAllVersionChangeAsync(ValtelixModule subSystem);
}
