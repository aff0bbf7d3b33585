/*
 * Looks up a single warehouse document through the repository's last-certained query, filtered by
 * an optional end date and a list of type codes. When a document is found, its two local date
 * fields are derived from its stored date before it is wrapped in the response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

public class GetLastCertainedDocumentQuery : IRequest<BaseCommandResponse<LastCertainedWareHouseDocumentDto>>
{
    public DateTime? ToDate { get; set; }
    public IEnumerable<int> DocumentTypeCodes { get; set; }
}


internal sealed class GetLastCertainedDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLastCertainedDocumentQuery, BaseCommandResponse<LastCertainedWareHouseDocumentDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<LastCertainedWareHouseDocumentDto>> Handle(GetLastCertainedDocumentQuery request, CancellationToken cancellationToken)
    {

        var result = await _unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.GetLastCertainedDocumentAsync(request.ToDate, request.DocumentTypeCodes);
        // When the repository finds nothing, Data is returned as null and no dates are filled.
        if (result != null)
        {
            result.DateLocal = result.Date.GetSystemDate();
            // The date is moved one day forward before conversion, so a document dated the 10th
            // gets a sortable local date for the 11th.
            result.SortableDateLocal = result.Date.AddDays(1).GetSystemDate();
        }

        return new BaseCommandResponse<LastCertainedWareHouseDocumentDto>()
        {
            Data = result
        };

    }
}
