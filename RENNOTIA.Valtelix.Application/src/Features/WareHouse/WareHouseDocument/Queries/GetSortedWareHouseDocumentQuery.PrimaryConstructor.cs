/*
 * Returns a result set of warehouse documents. The start number, start date and type codes from
 * the parameter DTO are passed straight to the repository, together with the filter text, sort
 * text and page number. Each returned row's date is then converted into its local form.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

public class GetSortedWareHouseDocumentQuery : SortedWareHouseDocumentParamDto, IRequest<BaseCommandResponse<ResultSet<SortedWareHouseDocument>>>
{
    public string Filter { get; set; }

    public string Sort { get; set; }

    /// <summary>
    /// Defaults to -1 when the caller sends no page number; the value is handed to the repository
    /// unchanged.
    /// </summary>
    public int PageNo { get; set; } = -1;
}

internal sealed class GetSortedWareHouseDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetSortedWareHouseDocumentQuery, BaseCommandResponse<ResultSet<SortedWareHouseDocument>>>
{

    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<SortedWareHouseDocument>>> Handle(GetSortedWareHouseDocumentQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.GetSortedDocuments(request.StartNumber, request.FromDate, request.DocumentTypeCodes, request.Filter, request.Sort, request.PageNo);
        // Only DateLocal is filled here; every other field of each row comes from the repository
        // as it is.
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
