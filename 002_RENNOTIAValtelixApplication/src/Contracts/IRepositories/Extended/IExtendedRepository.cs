using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
    /// <summary>
    /// Groups database configuration, version data, geographic and guild lookups, banners, polls
    /// and change lists.
    /// </summary>
    public interface IExtendedRepository
    {
        Task SetTrustWorthOnAsync();
        Task AlterAuthorizationAsync();
        Task EnableCLRAsync();
        Task<string> GetCpuIdAsync(string key);
        Task<DbConfigurationDto> GetDbConfigurationAsync();
        Task<ExtVersionDto> GetExtVersionAsync();
        /// <summary>
        /// City items can be narrowed by province; pageNo starts at 1 here, while banners default
        /// to page 0.
        /// </summary>
        Task<ResultSet<CityDto>> GetCityItemsAsync(int? provinceCode = null,
          string search = null, string selectedCode = null, int pageNo = 1);
        Task<ResultSet<ProvinceDto>> GetProvinceItemsAsync(string search = null, string selectedCode = null);
        Task<ResultSet<CodeNameModel>> GetCountryItemsAsync(string search = null, string selectedCode = null);
        Task<ResultSet<CodeNameModel>> GetGuildItemsAsync();
        Task<ResultSet<BannerDto>> GetAllBannerAsync(string lockSerial, string username
          , string filter, string sort, int pageNo = 0);

        Task<ResultSet<DTOs.Common.Database.DatabaseChangeDto>> GetAllDatabseChangeAsync(string databaseName, bool hasSrcs = false, bool showEbtal = false);
        Task UpdatePollAsync(PollHeader entity);
        /// <summary>
        /// Poll questions are keyed by a byte header code, so header codes range from 0 to 255.
        /// </summary>
        Task<IEnumerable<QuestionDto>> GetAllPollQuestionAsync(byte headerCode);
        /// <summary>
        /// currentDateFa is passed as text rather than DateTime, so the caller sets its format.
        /// </summary>
        Task<CodeNameModel> GetActivePollAsync(string lockId, int userCode, string currentDateFa);
        Task<ResultSet<VersionChangeDto>> GetAllVersionChangeAsync(string name);
        Task<string> GetLastVersionNameAsync(ValtelixModule module);
    }
}
