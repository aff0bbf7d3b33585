/*
 * Returns one page of capital document items. The query carries the filter, sort and page number
 * inherited from FilterModel, plus an optional document serial. The handler passes all of these
 * unchanged to the capital document repository, which it reaches through the unit of work. Before
 * wrapping the repository's result set in a BaseCommandResponse, it sets each item's local
 * tracking date from its stored tracking date.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using System.Threading.Tasks;
using System.Threading;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
public class GetAllCapitalDocumentItemQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>>
{
    /// <summary>
    /// Nullable, and handed to GetAllItemAsync exactly as received.
    /// </summary>
    public long? DocumentSerial { get; set; }
}
internal sealed class GetAllCapitalDocumentItemQueryHandler : IRequestHandler<GetAllCapitalDocumentItemQuery, BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllCapitalDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>> Handle(GetAllCapitalDocumentItemQuery request,
        CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository.
            GetAllItemAsync(request.DocumentSerial, request.Filter, request.Sort, request.PageNo);

        // Changes the repository's items in place, so the same result set object is what goes back
        // in Data.
        foreach (var item in result.Result)
            item.TrackingDateLocal = item.TrackingDate.GetSystemDate();
        return new BaseCommandResponse<ResultSet<CapitalDocumentItemDto>>()
        {
            Data = result
        };
    }
}
