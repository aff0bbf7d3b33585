/*
 * Fetches one treasury document by serial. The handler calls TreasuryDocumentRepository.GetAsync
 * with only the serial set and its other three filters null, then returns the result unchanged as
 * Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

/// <summary>
/// Identifies the document by its Serial alone.
/// </summary>
public class GetTreasuryDocumentQuery : IRequest<BaseCommandResponse<TreasuryDocumentDto>>
{
    public long Serial { get; set; }
}

internal sealed class GetTreasuryDocumentQueryHandler : IRequestHandler<GetTreasuryDocumentQuery, BaseCommandResponse<TreasuryDocumentDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetTreasuryDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<TreasuryDocumentDto>> Handle(GetTreasuryDocumentQuery request, CancellationToken cancellationToken)
    {
        TreasuryDocumentDto action = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAsync(request.Serial, null, null, default(TrsOperationType?));
        return new BaseCommandResponse<TreasuryDocumentDto>
        {
            Data = action
        };
    }
}
