/*
 * Builds an access list that covers every sale model, not only the user's. Each model is marked
 * with whether the user may use it and whether the lock details enable it. The handler reads all
 * models first, then the user's valid codes, then the lock details for the serial in the current
 * login through the mediator. CheckTechCode maps three sale model codes onto technical lock codes;
 * every other code comes out disabled. ShowLockedItems simply mirrors the login's admin flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

public class GetValidSaleModelsByUserQuery : IRequest<BaseCommandResponse<RestaurantSaleModelAccessDto>>
{
    public int UserCode { get; set; }
}

internal sealed class GetValidSaleModelsByUserQueryHandler
    : IRequestHandler<GetValidSaleModelsByUserQuery, BaseCommandResponse<RestaurantSaleModelAccessDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    public GetValidSaleModelsByUserQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<RestaurantSaleModelAccessDto>> Handle(
      GetValidSaleModelsByUserQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // GetAllAsync is called without filter or paging; its Result supplies the models projected
        // below.
        var allSaleModels = await unitOfWork.SaleModelRepository.GetAllAsync();

        var userSaleModels = await unitOfWork.SaleModelRepository.GetValidByUserAsync(request.UserCode);
        // A HashSet makes each HasAccess check a single lookup instead of a scan of the user's
        // list.
        var userSaleModelSet = userSaleModels.ToHashSet();

        var locked = await _mediator.Send(new GetLockDetailsQuery
        {
            LockSerial = _tokenHelper.LoginInfo.LockSerial
        }, cancellationToken);

        // A null Data becomes an empty list, and CheckTechCode then returns false for every model.
        var technicalCodes = locked.Data?.ToList() ?? [];

        // Each item copies the model's settings and adds two computed flags. HasAccess is true
        // when the code is in the user's set, and IsEnable comes from CheckTechCode. For example,
        // take a user whose valid codes are {1, 3} and a lock listing only the SaleInvoices
        // technical code. That user gets HasAccess true for codes 1 and 3 only, and IsEnable true
        // only on the SaleInvoice model. The SaleModels list is the same for admins and others;
        // only ShowLockedItems differs.
        var result = new RestaurantSaleModelAccessDto
        {
            ShowLockedItems = _tokenHelper.LoginInfo.IsAdminUser,
            SaleModels = allSaleModels.Result
                .Select(x => new RestaurantSaleModelAccessItemDto()
                {
                    SaleModelCode = x.Code,
                    Name = x.Name,
                    CanPayByCash = x.CanPayByCash,
                    CanPayByDebit = x.CanPayByDebit,
                    CanPayByGateway = x.CanPayByGateway,
                    CanPayByPos = x.CanPayByPos,
                    CanPayByWallet = x.CanPayByWallet,
                    CashDeskCode = x.CashDeskCode,
                    ShoppingCenterCode = x.ShoppingCenterCode,
                    Code = x.Code,
                    DocumentTypeCode = x.DocumentTypeCode,
                    DocumentTypeName = x.DocumentTypeName,
                    HasPriceList0 = x.HasPriceList0,
                    HasPriceList1 = x.HasPriceList1,
                    HasPriceList2 = x.HasPriceList2,
                    HasPriceList3 = x.HasPriceList3,
                    HasPriceList4 = x.HasPriceList4,
                    HasPriceList5 = x.HasPriceList5,
                    HasPriceList6 = x.HasPriceList6,
                    HasServiceCharge = x.HasServiceCharge,
                    HasTrackingCode = x.HasTrackingCode,
                    MaxCashAmount = x.MaxCashAmount,
                    ReserveDocumentTypeCode = x.ReserveDocumentTypeCode,
                    ReserveDocumentTypeName = x.ReserveDocumentTypeName,
                    ServiceChargeAmount = x.ServiceChargeAmount,
                    ServiceChargeIsPercent = x.ServiceChargeIsPercent,

                    HasAccess = userSaleModelSet.Contains(x.Code),
                    IsEnable = CheckTechCode(x.Code, technicalCodes),
                }).ToList()
        };

        return new BaseCommandResponse<RestaurantSaleModelAccessDto>
        {
            Data = result,
        };
    }

    /// <summary>
    /// Each enum member is cast to short to match the model code. The result is true when any lock
    /// detail carries the matching technical code. Any stops at the first match, so duplicate lock
    /// entries change nothing.
    /// </summary>
    static private bool CheckTechCode(short code, List<DTOs.Common.Lock.LockDetailDto> technicalCodes)
    {
        switch (code)
        {
            case (short)SaleModelCodeType.SaleInvoice:
                return technicalCodes.Any(x => x.TechnicalCode == TechnicalLockCode.SaleInvoices);
            case (short)SaleModelCodeType.ReceptionSale:
                return technicalCodes.Any(x => x.TechnicalCode == TechnicalLockCode.ReceptionSale);
            case (short)SaleModelCodeType.SaleCurrent:
                return technicalCodes.Any(x => x.TechnicalCode == TechnicalLockCode.SaleCurrent);
            // Codes outside the three mapped types are disabled whatever technical codes the lock
            // lists.
            default:
                return false;
        }
    }
}
