/*
 * Lists incoming warehouse document items that come from sale returns and fills in their local
 * date text. When the query carries a Type, each item is then priced with a prime cost calculated
 * from that type, its document date, product, unit and property. The unit cost goes into Price and
 * the line total into PrimeCost. Without a Type, the repository values are returned unchanged
 * apart from the date.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;

public class GetAllWareHouseInBySaleReturnQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
    public int? Type { get; set; }
}

internal sealed class GetAllWareHouseInBySaleReturnQueryHandler : IRequestHandler<GetAllWareHouseInBySaleReturnQuery, BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllWareHouseInBySaleReturnQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentItemRialDto>>> Handle(GetAllWareHouseInBySaleReturnQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var resultSet = await unitOfWork.WareHouseDocumentRepository.GetInListBySaleReturnAsync();

        foreach (var item in resultSet.Result)
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();

        // A null Type returns here, before any cost calculation is requested.
        if (request.Type == null)
            return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
            {
                Data = resultSet
            };

        foreach (var item in resultSet.Result)
        {
            // Costs are requested one item at a time, each awaited before the next. So the number
            // of repository calls equals the number of rows.
            var primeCost = await unitOfWork.WareHouseDocumentRepository.CalculatePrimeCostAsync(
                request.Type.Value,
                item.DocumentDate,
                item.ProductCode,
                item.UnitCode,
                item.PropertyCode);

            item.Price = primeCost;
            // For example, a unit cost of 1,500 and Qty 4 give Price 1,500 and PrimeCost 6,000. No
            // rounding is applied here, unlike the purchase list.
            item.PrimeCost = primeCost * item.Qty;
        }

        return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
        {
            Data = resultSet
        };
    }
}
