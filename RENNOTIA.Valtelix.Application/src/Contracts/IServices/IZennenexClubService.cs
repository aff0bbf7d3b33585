using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

/// <summary>
/// Gateway to the external loyalty club; every call reports success or an error message through
/// ZennenexResultDto rather than throwing.
/// </summary>
public interface IZennenexClubService
{
    Task<ZennenexResultDto<string>> GetTokenAsync();


    Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateProductCategories(ProductCategoriesFullBodyDto allProductCategory);

    Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateInvoices(InvoiceSyncWrapper invoiceSyncWrapper);

    /// <summary>
    /// دکمه تخفیف پس از سن گرفتن رو می زند
    /// </summary>
    Task<ZennenexResultDto<RestaurantDiscountResultDto>> GetDiscountV2(RestaurantDiscountRequestV2 discountRequest);

    /// <summary>
    /// Reports that a discount obtained through GetDiscountV2 has been used.
    /// </summary>
    Task<ZennenexResultDto<ZennenexDefaultResult>> SetDiscountUsed(RestaurantSetDiscountUsedRequest usedRequest);
}
