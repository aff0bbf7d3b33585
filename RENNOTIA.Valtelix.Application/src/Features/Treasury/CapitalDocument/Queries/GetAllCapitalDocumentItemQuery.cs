/*
 * Serves a paged, filtered list of line items for one capital document. The handler passes the
 * document serial, plus the filter, sort and page number inherited from FilterModel, to the
 * capital document repository. It then fills each returned item's local tracking date and wraps
 * the result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetAllCapitalDocumentItemQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>>
{
    public long? DocumentSerial { get; set; }
}


internal sealed class GetAllCapitalDocumentItemQueryHandler :
    IRequestHandler<GetAllCapitalDocumentItemQuery, BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCapitalDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>> Handle(GetAllCapitalDocumentItemQuery request, CancellationToken cancellationToken)
    {
        // DocumentSerial is nullable and is passed through unchanged, so the repository decides
        // what a null serial selects.
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository.GetAllItemAsync(request.DocumentSerial, request.Filter, request.Sort, request.PageNo);

        foreach (var capitalDocumentItem in result.Result)
        {
            // Only items on the returned page are touched: TrackingDate stays as loaded, and
            // TrackingDateLocal gets its GetSystemDate form.
            capitalDocumentItem.TrackingDateLocal=capitalDocumentItem.TrackingDate.GetSystemDate();
        }
        return new BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>()
        {
            Data = result
        };
    }
}
