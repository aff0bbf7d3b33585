/*
 * Returns the largest capital document number stored for one capitalist, as reported by the
 * repository, wrapped in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetMaxCapitalDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
    public long CapitalistCode { get; set; }
}

internal sealed class GetMaxCapitalDocumentNumberQueryHandler : IRequestHandler<GetMaxCapitalDocumentNumberQuery, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxCapitalDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetMaxCapitalDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        // The capitalist code is the only filter. The repository decides the value returned when
        // that capitalist has no documents.
        var maxNumber = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetMaxNumberAsync(request.CapitalistCode);

        return new BaseCommandResponse<long>
        {
            Data = maxNumber
        };
    }
}
