using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

internal sealed class GetSortedWareHouseDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetSortedWareHouseDocumentQuery, BaseCommandResponse<ResultSet<SortedWareHouseDocument>>>
{

    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<SortedWareHouseDocument>>> Handle(GetSortedWareHouseDocumentQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.GetSortedDocuments(request.StartNumber, request.FromDate, request.DocumentTypeCodes, request.Filter, request.Sort, request.PageNo);
        // Result is enumerated without a null check, so the repository must return a list.
        foreach (var item in result.Result)
        {
            item.DateLocal = item.Date.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<SortedWareHouseDocument>>()
        {
            Data = result
        };
    }
}
