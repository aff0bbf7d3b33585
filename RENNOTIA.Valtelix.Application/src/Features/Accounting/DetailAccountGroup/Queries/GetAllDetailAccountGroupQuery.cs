/*
 * Returns a page of detail account groups for one level. The request's level, filter, sort and
 * page number go straight to the repository, and its result set is wrapped without a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;

/// <summary>
/// Filter, Sort and PageNo come from the FilterModel base. Level is non-nullable here, so an unset
/// value falls to the enum's default.
/// </summary>
public class GetAllDetailAccountGroupQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
{
    public DetailAccountLevel Level { get; set; }
}

internal sealed class GetAllDetailAccountGroupQueryHandler : IRequestHandler<GetAllDetailAccountGroupQuery, BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>> Handle(GetAllDetailAccountGroupQuery request, CancellationToken cancellationToken)
    {
        // The second argument is always null; the other four values pass through unchanged.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountGroupRepository.GetAllAsync(request.Level, null, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<DetailAccountGroupDto>> { Data = result };
    }
}
