/*
 * Lists correspondent groups page by page. The query's filter, sort and page number are forwarded
 * unchanged to the repository's GetAllAsync, and the resulting set is returned as Data with no
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

internal sealed class
    GetAllCorrespondentGroupQueryHandler : IRequestHandler<GetAllCorrespondentGroupQuery,
    BaseCommandResponse<ResultSet<CorrespondentGroupDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCorrespondentGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CorrespondentGroupDto>>> Handle(GetAllCorrespondentGroupQuery request
        , CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context for this single call and is not kept. PageNo
        // is not checked here.
        var list = await _unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository
            .GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CorrespondentGroupDto>> { Data = list };
    }
}
