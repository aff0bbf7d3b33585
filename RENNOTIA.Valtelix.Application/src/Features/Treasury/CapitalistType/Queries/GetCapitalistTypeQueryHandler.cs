/*
 * Loads one capitalist type as a CodeNameModel through the type repository's GetAsync and returns
 * it as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

internal sealed class GetCapitalistTypeQueryHandler : IRequestHandler<GetCapitalistTypeQuery, BaseCommandResponse<CodeNameModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetCapitalistTypeQuery request, CancellationToken cancellationToken)
    {
        // No not-found handling happens here; the repository's result for an unknown code is
        // passed through as Data.
        var result = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistTypeRepository.GetAsync(request.Code);
        return new BaseCommandResponse<CodeNameModel>
        {
            Data = result
        };
    }
}
