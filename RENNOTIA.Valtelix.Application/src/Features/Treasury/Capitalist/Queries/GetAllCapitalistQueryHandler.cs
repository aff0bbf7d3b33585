/*
 * Returns a page of capitalist header rows. The query's Filter, Sort and PageNo go unchanged to
 * the repository's GetAllAsync, and the result set is wrapped in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

internal sealed class GetAllCapitalistQueryHandler : IRequestHandler<GetAllCapitalistQuery, BaseCommandResponse<ResultSet<CapitalistHeaderDto?>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCapitalistQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CapitalistHeaderDto?>>> Handle(GetAllCapitalistQuery request, CancellationToken cancellationToken)
    {
        // No paging or filtering happens here; the repository decides how the page number, filter
        // and sort are applied.
        var result = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<CapitalistHeaderDto?>>
        {
            Data = result
        };
    }
}
