/*
 * Builds, for one user, a view of every sale model with two derived flags: whether the user has
 * access to it and whether the installed lock enables it. The handler loads all sale models and
 * the user's valid models from the repository, then sends a lock-details query through the
 * mediator using the lock serial from the login token. Each model is copied into an item DTO, with
 * HasAccess taken from the user's codes and IsEnable taken from the lock's technical codes.
 * ShowLockedItems mirrors whether the logged-in user is an admin.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.SaleModel;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

internal sealed partial class GetValidSaleModelsByUserQueryHandler : IRequestHandler<GetValidSaleModelsByUserQuery,
    BaseCommandResponse<RestaurantSaleModelAccessDto>>
{
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetValidSaleModelsByUserQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<RestaurantSaleModelAccessDto>> Handle(GetValidSaleModelsByUserQuery request
        , CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var allSaleModels = await unitOfWork.SaleModelRepository.GetAllAsync(null, null, -1);
        var saleModels = await unitOfWork.SaleModelRepository.GetValidByUserAsync(request.UserCode);
        // A hash set makes each per-model HasAccess lookup a constant-time check instead of a scan
        // of the user's list.
        var userSaleModels = saleModels.ToHashSet();

        var technicalCodesResult = await _mediator.Send(
            new GetLockDetailsQuery { LockSerial = _tokenHelper.LoginInfo.LockSerial }, cancellationToken);

        // If the lock query returns no data, an empty list is used instead, so CheckTechCode still
        // runs and reports every model as disabled.
        var technicalCodes = technicalCodesResult.Data?.ToList()
                             ?? new List<LockDetailDto>();

        var response = new RestaurantSaleModelAccessDto
        {
            ShowLockedItems = _tokenHelper.LoginInfo.IsAdminUser,
            SaleModels = allSaleModels.Result.Select(x => new RestaurantSaleModelAccessItemDto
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
                HasAccess = userSaleModels.Contains(x.Code),
                IsEnable = CheckTechCode(x.Code, technicalCodes)
            }).ToList()
        };

        return new BaseCommandResponse<RestaurantSaleModelAccessDto>
        {
            Data = response
        };
    }

    /// <summary>
    /// Maps only the sale-model codes 1, 2 and 3 to one required technical code each, and any other
    /// code is disabled. For example, code 2 is enabled only if some lock detail has TechnicalCode
    /// 751, and code 4 is never enabled whatever the lock holds.
    /// </summary>
    private static bool CheckTechCode(short code, List<LockDetailDto> technicalCodes)
    {
        switch (code)
        {
            case 1:
                return technicalCodes.Any(x => x.TechnicalCode == 752);

            case 2:
                return technicalCodes.Any(x => x.TechnicalCode == 751);

            case 3:
                return technicalCodes.Any(x => x.TechnicalCode == 472);

            default:
                return false;
        }
    }
}
