/*
 * Returns the largest treasury document number that the repository reports. The query has no
 * parameters, so the result depends only on the stored data.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public sealed class GetMaxTreasuryDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
}

internal sealed class GetMaxTreasuryDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetMaxTreasuryDocumentNumberQuery, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(GetMaxTreasuryDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        long num = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetMaxNumberAsync();
        return new BaseCommandResponse<long> { Data = num };
    }
}
