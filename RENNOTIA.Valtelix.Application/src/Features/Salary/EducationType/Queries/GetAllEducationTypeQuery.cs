/*
 * Lists education types page by page. The query gets its filter, sort and page number from
 * FilterModel, and MediatR routes it to the handler, which passes them to the repository and wraps
 * the result set in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Queries;

public class GetAllEducationTypeQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<EducationTypeDto>>>
{
}

internal sealed class GetAllEducationTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllEducationTypeQuery, BaseCommandResponse<ResultSet<EducationTypeDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<EducationTypeDto>>> Handle(GetAllEducationTypeQuery request,
        CancellationToken cancellationToken)
    {
        // Filter, sort and page number reach the repository unchanged, so paging and filtering
        // happen there and not in the handler.
        var educationTypes = await unitOfWorkContext.GetUnitOfWork().EducationTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<EducationTypeDto>>
        {
            Data = educationTypes
        };
    }
}
