/*
 * Returns the highest treasury document number from the repository's GetMaxNumberAsync, wrapped in
 * a command response. The query carries no parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public sealed class GetMaxTreasuryDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
 
}

internal sealed class GetMaxTreasuryDocumentNumberQueryHandler : IRequestHandler<GetMaxTreasuryDocumentNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxTreasuryDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetMaxTreasuryDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository's value is returned as is, with no increment here, so callers that need
        // the next free number must derive it themselves.
        var number = await unitOfWork.TreasuryDocumentRepository.GetMaxNumberAsync();

        return new BaseCommandResponse<long>
        {
            Data = number
        };
    }
}
