using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetMaxCapitalDocumentSerialQuery : IRequest<BaseCommandResponse<long>>
{
}

/// <summary>
/// Returns the highest serial across all documents. The query takes no argument, so the value is
/// not scoped by capitalist, year or user.
/// </summary>
internal sealed class GetMaxCapitalDocumentSerialQueryHandler : IRequestHandler<GetMaxCapitalDocumentSerialQuery, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxCapitalDocumentSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetMaxCapitalDocumentSerialQuery request, CancellationToken cancellationToken)
    {
        var r = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetMaxSerialAsync();

        return new BaseCommandResponse<long>
        {
            Data = r
        };
    }
}
