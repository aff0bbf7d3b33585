using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
/// <summary>
/// Request for one standard description, selected by its code.
/// </summary>
public class GetStandardDescriptionQuery : IRequest<BaseCommandResponse<StandardDescriptionDto>>
{
    public long Code { get; set; }
}

internal sealed class GetStandardDescriptionQueryHandler
    : IRequestHandler<GetStandardDescriptionQuery, BaseCommandResponse<StandardDescriptionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetStandardDescriptionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<StandardDescriptionDto>>
        Handle(GetStandardDescriptionQuery request,
               CancellationToken cancellationToken)
    {
        // Whatever GetAsync returns is sent back as Data. This handler sets no message and does no
        // not-found check.
        var data = await _unitOfWorkContext.GetUnitOfWork().StandardDescriptionRepository.GetAsync(request.Code);

        return new()
        {
            Data = data
        };
    }
}
