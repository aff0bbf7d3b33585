/*
 * Returns a page of capitalist types as code-name rows. Filter, Sort and PageNo are forwarded to
 * the type repository's GetAllAsync, and its result set is wrapped in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

internal sealed class GetCapitalistTypeListQueryHandler : IRequestHandler<GetCapitalistTypeListQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistTypeListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistTypeListQuery request, CancellationToken cancellationToken)
    {
        // Types are listed as plain code-name pairs, not as a dedicated header DTO like the one
        // used for capitalists.
        var result = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
