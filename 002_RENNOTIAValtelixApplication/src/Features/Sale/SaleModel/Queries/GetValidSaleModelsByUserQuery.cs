using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

/// <summary>
/// Lists every sale model with two flags. HasAccess is set when the user is linked to the model,
/// and IsEnable when the installed lock carries the matching technical code.
/// </summary>
internal sealed partial class GetValidSaleModelsByUserQueryHandler
    : IRequestHandler<GetValidSaleModelsByUserQuery, BaseCommandResponse<RestaurantSaleModelAccessDto>>
{

    /// <summary>
    /// Maps a sale model code to the lock technical code that enables it. Only SaleInvoice,
    /// ReceptionSale and SaleCurrent can be enabled. Any other code returns false, so a new sale
    /// model type stays disabled until a case is added here.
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
            default:
                return false;
        }
    }
}
