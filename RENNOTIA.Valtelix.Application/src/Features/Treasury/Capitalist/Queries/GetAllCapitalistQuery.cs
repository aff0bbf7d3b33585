/*
 * Returns one page of Capitalist header rows. The query inherits its filter, sort and page number
 * from FilterModel. The handler passes those three values straight to the repository's GetAllAsync
 * and wraps the result set in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetAllCapitalistQuery : FilterModel,
                                IRequest<BaseCommandResponse<ResultSet<CapitalistHeaderDto>>>
{
    /// <summary>
    /// ثابت سازنده
    /// </summary>
    public GetAllCapitalistQuery()
    {

    }
}

internal sealed class GetAllCapitalistQueryHandler : IRequestHandler<GetAllCapitalistQuery, BaseCommandResponse<ResultSet<CapitalistHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllCapitalistQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CapitalistHeaderDto>>> Handle(GetAllCapitalistQuery request, CancellationToken cancellationToken)
    {
        // No paging or filtering happens here; an empty or out-of-range page comes back as
        // whatever the repository returns.
        ResultSet<CapitalistHeaderDto> list = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository
                                                                .GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<CapitalistHeaderDto>>
        {
            Data = list
        };
    }
}
