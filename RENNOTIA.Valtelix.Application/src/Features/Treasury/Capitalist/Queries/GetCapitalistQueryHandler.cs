/*
 * Loads one capitalist as a CapitalistDto through the repository's GetAsync and returns it as the
 * response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

internal sealed class GetCapitalistQueryHandler : IRequestHandler<GetCapitalistQuery, BaseCommandResponse<CapitalistDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<CapitalistDto>> Handle(GetCapitalistQuery request, CancellationToken cancellationToken)
    {
        // No not-found check is made here; whatever GetAsync yields for an unknown code becomes
        // Data, including null if that is what it returns.
        var result = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CapitalistDto>
        {
            Data = result
        };
    }
}
