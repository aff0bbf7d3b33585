/*
 * Reads menu categories and pending invoices through MediatR queries, converts them to the loyalty
 * club's sync bodies and forwards them, together with discount requests, to IZennenexClubService.
 * A failed local query is logged and thrown as ApplicationException, while a failed remote call is
 * returned as a new result that carries only the service's error message. Invoices are marked as
 * sent in the local repository only after the remote sync succeeds.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;


namespace RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;

public class ZennenexClubFacade
{
    private readonly IZennenexClubService _zennenexService;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public ZennenexClubFacade(
        IZennenexClubService zennenexService,
        IMediator mediator,
        ITokenHelper tokenHelper,
        IUnitOfWorkContext unitOfWorkContext)
    {
        _zennenexService = zennenexService;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _unitOfWorkContext = unitOfWorkContext;
    }

 


    public async Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateProductCategories()
    {


       // Categories are loaded through MediatR; an error is logged to file and then thrown, so the
       // remote service is never called with a partial list.
       var   allCategories = await _mediator.Send(new GetAllMenuCategoryQuery());
       if (allCategories.Error)
       {
           FileLogger.LogError(allCategories.Message);
           throw new ApplicationException("خطایی هنگام دریافت دسته بندی ها رخ داد");
       }
       ProductCategoriesFullBodyDto productCategoriesFullBody = new ()
       {
           ProductCategories = new List<ProductCategorySyncUpdateCategoryDto>()
       };
       foreach (var cat in allCategories.Data.Result)
       {
           // Each category's Code becomes the remote Id, and every call produces a fresh random
           // row version, so the same category gets a different value on each sync.
           productCategoriesFullBody.ProductCategories.Add(new ProductCategorySyncUpdateCategoryDto()
           {
               Id = cat.Code,
               Name = cat.Name,
               RowVersion = GenerateRowVersion()
           });
       }

       var result =  await _zennenexService
            .UpdateProductCategories(productCategoriesFullBody);

       // On failure a new result is built from the error message alone, so any other data in the
       // service result is dropped.
       if (!result.IsSuccessfull)
       {
           return new ZennenexResultDto<ZennenexDefaultResult>(result.ErrorMessage);
       }
       return result;
    }

    private byte[] GenerateRowVersion()
    {
        // Eight bytes filled by the cryptographic random generator; the value depends on nothing
        // in the category.
        var rowVersion = new byte[8]; // 8 bytes
        System.Security.Cryptography.RandomNumberGenerator.Fill(rowVersion);
        return rowVersion;
    }

    /// <summary>
    ///  فاکتور هایی که ارسال نشدند و آماده ی ارسالند را دریافت کرده و برای سپند ارسال می کند
    ///  چنانچه درست درج شوند در سپند در لیست مشتری ها وارد می شوند

    /// </summary>
    public async Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateInvoices()
    {
        var getInvoices = await _mediator.Send(new GetAllSendableInvoicesForZennenexClubQuery());
        if (getInvoices.Error)
        {
            FileLogger.LogError(getInvoices.Message);
            throw new ApplicationException("خطایی هنگام دریافت فاکتور ها رخ داد");
        }

        // With no invoices the remote service is skipped and an empty result is returned.
        if (getInvoices.Data.InvoiceSyncDtos.Count <= 0)
            return new ZennenexResultDto<ZennenexDefaultResult>();

        var result = await _zennenexService.UpdateInvoices(getInvoices.Data);

        if (!result.IsSuccessfull)
            return new ZennenexResultDto<ZennenexDefaultResult>(result.ErrorMessage);

        // Marking happens only after a successful send; if the send fails, these invoices are not
        // marked as sent.
        var idForSetSend = getInvoices.Data.InvoiceSyncDtos.Select(s=> s.Id);

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the logged-in user's CurrentYear; if the token helper or LoginInfo
        // is null, it falls back to the first part of today's Shamsi date split on '/'.
        await unitOfWork.BaseFactorRepository.SetFactorIsSent(idForSetSend, 
            _tokenHelper?.LoginInfo?.CurrentYear.ToShort() ?? 
               Application.Utils.Tools.GetShamsiDate(DateTime.Now).Split("/").First().ToShort());

        // SaveChanges persists the sent flags set just above.
        unitOfWork.SaveChanges();

        return result;
    }

    public async Task<ZennenexResultDto<RestaurantDiscountResultDto>> GetDiscountV2(RestaurantDiscountRequestV2 discountRequest)
    {

        var result = await _zennenexService
            .GetDiscountV2(discountRequest);

        // The discount lookup is passed through unchanged; only a failure is rewrapped as an
        // error-only result.
        if (!result.IsSuccessfull)
            return new ZennenexResultDto<RestaurantDiscountResultDto>(result.ErrorMessage);

        return result;
    }

    public async Task<ZennenexResultDto<ZennenexDefaultResult>> SetDiscountUsed(RestaurantSetDiscountUsedRequest setRequest)
    {
        // SetDiscountUsed works the same way as GetDiscountV2 and adds no local state changes.
        var result = await _zennenexService
            .SetDiscountUsed(setRequest);

        if (!result.IsSuccessfull)
            return new ZennenexResultDto<ZennenexDefaultResult>(result.ErrorMessage);

        return result;
    }
}
