/*
 * Returns a page of Capitalist types as code and name pairs. Filter, sort and page number come
 * from FilterModel and go unchanged to the type repository's GetAllAsync, whose result set is
 * wrapped in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

/// <summary>
/// گرفتن لیست انواع تنخواه داران
/// </summary>
public sealed class GetCapitalistTypeListQuery : FilterModel,
                                          IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    /// <summary>
    /// ثابت سازنده
    /// </summary>
    public GetCapitalistTypeListQuery()
    {

    }
}

internal sealed class GetCapitalistTypeListQueryHandler : IRequestHandler<GetCapitalistTypeListQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistTypeListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistTypeListQuery request, CancellationToken cancellationToken)
    {
        // Uses the same CodeNameModel shape as the combo query, so list rows carry only a code and
        // a name.
        ResultSet<CodeNameModel> dto = await _unitOfWorkContext.GetUnitOfWork().CapitalistTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = dto
        };
    }
}
