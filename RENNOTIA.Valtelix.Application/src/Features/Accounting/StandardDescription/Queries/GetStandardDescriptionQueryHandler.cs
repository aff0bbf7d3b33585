/*
 * Reads one standard description by its code through the repository and wraps the result in a
 * response. The handler makes no other decision.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;



internal sealed class
    GetStandardDescriptionQueryHandler : IRequestHandler<GetStandardDescriptionQuery, BaseCommandResponse<StandardDescriptionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    /// <summary>
    /// The context is the only dependency, and the unit of work is fetched from it per request.
    /// </summary>
    public GetStandardDescriptionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Returns whatever the repository gives for the code, including null, without checking it.
    /// </summary>
    public async Task<BaseCommandResponse<StandardDescriptionDto>> Handle(
        GetStandardDescriptionQuery request, CancellationToken cancellationToken)
    {
        // The cancellation token is not passed to the repository.
        var result = await _unitOfWorkContext.GetUnitOfWork().StandardDescriptionRepository.GetAsync(request.Code);

        return new BaseCommandResponse<StandardDescriptionDto> { Data = result };
    }
}
