/*
 * Declares the correspondent contract: several write forms, single and paged reads, a lookup list,
 * link and existence checks, and duplicate searches by name, mobile, telephone and national code.
 * The isAudience flag appears on delete, the paged list and the lookup. It is required on delete
 * and nullable elsewhere.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ICorrespondentRepository
{
    Task InsertAsync(Correspondent entity);
    Task UpdateAsync(Correspondent entity);
    Task UpdateAudienceDetailAsync(AudienceDetailDto entity);
    /// <summary>
    /// Every field is passed as a plain string, birthDay included, so no date type is enforced by
    /// this signature.
    /// </summary>
    Task UpdateLiteAsync(long code, string fname, string lname, string address, string email, string birthDay);
    Task UpdateByMobile(long code, string family, string mobile);
    Task DeleteAsync(long code, bool isAudience);
    Task<CorrespondentDto?> GetAsync(long code, bool picThumb = true);
    Task<ResultSet<CorrespondentsDto>> GetAllAsync(
        bool? isAudience = null,
        bool? hasMobileNo = null,
        string? selectionCriteria = null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1,
        bool onlyLoadDetailedAccount = false);
    Task<ResultSet<CorrespondentWithAccountDto>> GetAllWithAccountAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<CustomerDto?> GetCustomerByCode(long code);
    Task<CorrespondentActionDto?> GetActionAsync(string actionFooter, string? filter = null);
    /// <summary>
    /// Lookup paging defaults to 1, while GetAllAsync and GetAllWithAccountAsync default pageNo to
    /// -1; every filter flag here is nullable.
    /// </summary>
    Task<ResultSet<CorrespondentItemDto>> GetItemsAsync(
        bool? isAudience = null,
        FinancialType? financialType = null,
        bool? assignToPersonnel = null,
        bool? isActive = null,
        string? search = null,
        string? selectedCode = null,
        int pageNo = 1,
        bool? byIdentity = null);
    Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
    Task<ResultSet<CorrespondentItemDto>> GetAllByBirthDate(string birthDate);
    Task<bool> HasLinkCorrespondentGroupAsync(long correspondentGroupCode);
    Task<string?> GetName(long code);
    Task<bool> IsEntityExistsAsync(long code);
    Task<string?> GetMobileNo(long code);
    /// <summary>
    /// Every duplicate check takes an optional code; the name check returns a bool, while the
    /// mobile, telephone and national-code checks return a long code.
    /// </summary>
    Task<bool> IsDuplicatedAsync(string fullName, long? code = null);
    Task<bool> IsEntityUseInCourierAsync(long code);
    Task<long> GetMaxCodeAsync();
    /// <summary>
    /// Two mobile numbers, and below three telephone numbers, are checked together in a single
    /// call.
    /// </summary>
    Task<long> GetDuplicatedCodeByMobileNoAsync(string mobileNo, string mobileNo2, long? code = null);
    Task<long> GetDuplicatedCodeByTelAsync(string tel, string tel2, string tel3, long? code = null);
    Task<long> GetDuplicatedCodeByNationalCodeAsync(string nationalCode, long? code = null);
    Task<ResultSet<AudiencePurchaseDto>> GetListByPurchaseFilters(string filter);
    Task<long> GetFirst();
    Task<CorrespondentsDto?> GetByMobileNoAsync(string mobile);
}
