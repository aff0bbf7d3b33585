/*
 * Lists correspondent groups: the query carries only what it inherits from AllDto, and its handler
 * passes the filter, sort and page number to the repository and wraps the result.
 */
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

[Display(Name = "GetAllCorrespondentGroup")]
public class GetAllCorrespondentGroupQuery : AllDto, IRequest<BaseCommandResponse<ResultSet<CorrespondentGroupDto>>>
{
}

internal sealed class GetAllCorrespondentGroupQueryHandler(
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllCorrespondentGroupQuery, BaseCommandResponse<ResultSet<CorrespondentGroupDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CorrespondentGroupDto>>> Handle(GetAllCorrespondentGroupQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is taken from the context per request; filtering, sorting and paging are
        // left to GetAllAsync.
        var result = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CorrespondentGroupDto>>
        {
            Data = result
        };
    }
}
