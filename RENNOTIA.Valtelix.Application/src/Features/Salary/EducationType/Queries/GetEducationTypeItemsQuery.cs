/*
 * Supplies code-and-name pairs for choosing an education type. The query's search text and
 * selected code go through the unit of work to the repository, and the handler returns the result
 * set unaltered inside a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Queries;

public class GetEducationTypeItemsQuery : ComboItemParamDto,
    IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetEducationTypeItemsHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<
    GetEducationTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetEducationTypeItemsQuery request,
        CancellationToken cancellationToken)
    {
        // Both values from ComboItemParamDto are forwarded as they are, and the handler does no
        // filtering of its own.
        var educationTypes =
            await unitOfWorkContext.GetUnitOfWork().EducationTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = educationTypes
        };
    }
}
