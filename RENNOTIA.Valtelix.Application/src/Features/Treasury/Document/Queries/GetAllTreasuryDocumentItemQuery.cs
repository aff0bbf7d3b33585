/*
 * Defines a paged, filtered query for the items of one treasury document, along with its handler.
 * The handler passes the document serial, filter, sort and page number to the repository. It then
 * fills each returned item's local cheque date from its cheque date and returns the result set
 * without any other change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class GetAllTreasuryDocumentItemQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>>
{
  
    /// <summary>
    /// Passed to the repository as it is, so a null serial reaches the repository unchanged.
    /// </summary>
    public long? TrsDocumentSerial { get; set; }
}

internal sealed class GetAllTreasuryDocumentItemQueryHandler : IRequestHandler<GetAllTreasuryDocumentItemQuery, BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllTreasuryDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>> Handle(GetAllTreasuryDocumentItemQuery request, CancellationToken cancellationToken)
    {
        var treasuryDocumentRepository = _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository;

        // The second argument is always null here. Filter, Sort and PageNo come from the inherited
        // FilterModel.
        var result = await treasuryDocumentRepository.GetAllItemsAsync(request.TrsDocumentSerial, null,
            request.Filter, request.Sort, request.PageNo);


        foreach (var item in result.Result)
        {
            // Items without a cheque date get a null local date; the others are converted with
            // GetSystemDate.
            item.ChequeDateLocal = item.ChequeDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>
        {
            Data = result
        };
    }
}
