using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

/// <summary>
/// Combo lookup request that returns code/name pairs. Search and SelectedCode come from
/// ComboItemParamDto.
/// </summary>
[Display(Name = "GetCorrespondentGroupItems")]
public class GetCorrespondentGroupItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetCorrespondentGroupItemsQueryHandler(
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCorrespondentGroupItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCorrespondentGroupItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode is handed to the repository alongside the search text. No filtering happens
        // in this handler.
        var result = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
