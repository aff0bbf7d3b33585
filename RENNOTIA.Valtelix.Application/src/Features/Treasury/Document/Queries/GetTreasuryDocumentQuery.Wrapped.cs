/*
 * Loads one treasury document by serial from the treasury document repository. It returns the
 * document in the response's Data, with no message and no checks of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class GetTreasuryDocumentQuery : IRequest<BaseCommandResponse<TreasuryDocumentDto>>
{
    public long Serial { get; set; }
}

internal sealed class GetTreasuryDocumentQueryHandler
    : IRequestHandler<GetTreasuryDocumentQuery, BaseCommandResponse<TreasuryDocumentDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTreasuryDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<TreasuryDocumentDto>> Handle(GetTreasuryDocumentQuery request,
        CancellationToken cancellationToken)
    {
        // The repository result is passed through as is, so whatever it yields for an unknown
        // serial is what the caller receives.
        TreasuryDocumentDto dto = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAsync(request.Serial);
        return new BaseCommandResponse<TreasuryDocumentDto> { Data = dto };
    }
}
