/*
 * Returns one page of capitalist headers. The handler hands the FilterModel's Filter, Sort and
 * PageNo straight to the capitalist repository and wraps the ResultSet it gets back in a
 * BaseCommandResponse, with no mapping or further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public sealed class GetCapitalistListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CapitalistHeaderDto>>>
{
}

internal sealed class GetCapitalistListQueryHandler : IRequestHandler<GetCapitalistListQuery, BaseCommandResponse<ResultSet<CapitalistHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CapitalistHeaderDto>>> Handle(GetCapitalistListQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched from the context on each call rather than stored.
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CapitalistHeaderDto>> { Data = result };
    }
}
