/*
 * Returns the highest capital document number the repository reports for one capitalist code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetMaxCapitalDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
    public long CapitalistCode { get; set; }
}
internal sealed class GetMaxCapitalDocumentNumberQueryHandler : IRequestHandler<GetMaxCapitalDocumentNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxCapitalDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetMaxCapitalDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        // The maximum is scoped to the given capitalist code. The value is returned as it is, with
        // no increment added here.
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository.GetMaxNumberAsync(request.CapitalistCode);

        return new BaseCommandResponse<long>() { Data = result };
    }
}
