/*
 * Returns one page of treasury document items, using the request's filter, sort and page number.
 * It can be limited to a single document serial when TrsDocumentSerial is set. Each item then gets
 * a local form of its cheque date.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class GetAllTreasuryDocumentItemQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>>
{
    public long? TrsDocumentSerial { get; set; }
}

internal sealed class GetAllTreasuryDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllTreasuryDocumentItemQuery, BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>>> Handle(GetAllTreasuryDocumentItemQuery request, CancellationToken cancellationToken)
    {
        ResultSet<TreasuryDocumentItemDto> resultSet;

        // The repository does all filtering, sorting and paging. The handler changes only the date
        // field of the rows it gets back.
        resultSet = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllItemsAsync(
            request.TrsDocumentSerial,
            filter: request.Filter,
            sort: request.Sort,
            page: request.PageNo
        );

        foreach (var item in resultSet.Result)
        {
            // An item with no cheque date gets a null local date, with no conversion.
            item.ChequeDateLocal = item.ChequeDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<TreasuryDocumentItemDto>> { Data = resultSet };
    }
}
