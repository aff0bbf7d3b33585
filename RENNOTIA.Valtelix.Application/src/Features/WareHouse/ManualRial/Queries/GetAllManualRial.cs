/*
 * Lists warehouse document rows for manual prime cost entry, optionally with calculated prices.
 * The handler loads the rows and sets each row's local date. It then returns the rows as they are,
 * or, when Type is given, asks the repository for a unit price per row.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;

public class GetAllManualRialQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
    public int? Type { get; set; }
}

internal sealed class GetAllManualRialQueryHandler : IRequestHandler<GetAllManualRialQuery, BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllManualRialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentItemRialDto>>> Handle(GetAllManualRialQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.WareHouseDocumentRepository.GetManualListForRialAsync();

        foreach (var item in result.Result)
        {
            // This runs for every row before the Type check, so DocumentDateLocal is filled
            // whether or not prices are calculated below.
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
        }

        if (request.Type == null)
            return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
            {
                Data = result
            };

        var resultList = result.Result;
        foreach (var item in resultList)
        {
            // This makes one awaited repository call per row, keyed by Type, date, product, unit
            // and property. PrimeCost is that price times Qty: a price of 1200 with Qty 3 gives
            // 3600.
            var price = await unitOfWork.WareHouseDocumentRepository.CalculatePrimeCostAsync(request.Type.Value, item.DocumentDate, item.ProductCode, item.UnitCode, item.PropertyCode);
            item.Price = price;
            item.PrimeCost = price * item.Qty;
        }

        return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
        {
            Data = result
        };
    }
}
