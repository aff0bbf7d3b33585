/*
 * Correspondent contract, including customer views: inserts, full and partial updates, and many
 * reads. List and item lookups take optional flags for audience, mobile presence, financial type,
 * personnel assignment and activity, along with filter, sort and page number. Duplicate checks by
 * name, mobile, phone or national code take an optional code, and the checks that return a code
 * give back a long.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface ICorrespondentRepository
  {
    Task InsertAsync(Correspondent entity);
    Task UpdateAsync(Correspondent entity);
    Task UpdateAudienceDetailAsync(AudienceDetailDto entity);
    Task UpdateLiteAsync(long code, string fname, string lname, string address, string email, string birthDay);
    Task UpdateByMobile(long code, string family, string mobile);
    /// <summary>
    /// Callers must pass isAudience with the code, because it has no default.
    /// </summary>
    Task DeleteAsync(long code, bool isAudience);
    Task<CorrespondentDto?> GetAsync(long code, bool picThumb = true);
    /// <summary>
    /// onlyLoadDetailedAccount defaults to false, and every other filter here is nullable and left
    /// unset by default.
    /// </summary>
    Task<ResultSet<CorrespondentsDto>> GetAllAsync(bool? isAudience = null, bool? hasMobileNo = null, string? selectionCriteria = null, string? filter = null,
      string? sort = null, int pageNo = -1, bool onlyLoadDetailedAccount = false);

    Task<ResultSet<CorrespondentWithAccountDto>> GetAllWithAccountAsync(string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// Customer reads return nullable DTOs, looked up either by code or by a phone string.
    /// </summary>
    Task<CustomerDto?> GetCustomerByCode(long code);
    Task<CustomerDto?> GetCustomerByPhone(string phone);
    Task<CustomerOrderSummaryDto?> GetCustomerOrderSummary(long code);

    Task<CorrespondentActionDto> GetActionAsync(string actionFooter, string? filter = null);
    /// <summary>
    /// pageNo defaults to 1 here, not to the -1 used by GetAllAsync, and every filter is nullable.
    /// </summary>
    Task<ResultSet<CorrespondentItemDto>> GetItemsAsync(bool? isAudience = null, FinancialType? financialType = null, bool? assignToPersonnel = null, bool? isActive = null, string? search = null, string? selectedCode = null, int pageNo = 1, bool? byIdentity = null);
    Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
    /// <summary>
    /// The birth date is passed as a string, as birthDay is in UpdateLiteAsync.
    /// </summary>
    Task<ResultSet<CorrespondentItemDto>> GetAllByBirthDate(string birthDate);
    Task<bool> HasLinkCorrespondentGroupAsync(long correspondentGroupCode);
    Task<string> GetName(long code);
    Task<bool> IsEntityExistsAsync(long code);
    Task<string?> GetMobileNo(long code);
    Task<bool> IsDuplicatedAsync(string fullName, long? code = null);
    Task<bool> IsEntityUseInCourierAsync(long code);
    Task<long> GetMaxCodeAsync();
    Task<long> GetDuplicatedCodeByMobileNoAsync(string? mobileNo, string? mobileNo2, long? code = null);
    Task<long> GetDuplicatedCodeByTelAsync(string? tel, string? tel2, string? tel3, long? code = null);
    Task<long> GetDuplicatedCodeByNationalCodeAsync(string? nationalCode, long? code = null);
    Task<ResultSet<AudiencePurchaseDto>> GetListByPurchaseFilters(string filter);
    Task<long> GetFirst();
    Task<CorrespondentsDto?> GetByMobileNoAsync(string mobile);
    /// <summary>
    /// True when a correspondent with this code exists (shop invoice validators).
    /// </summary>
    Task<bool> IsExiteAsync(long code, CancellationToken cancellationToken = default);
  }
}
