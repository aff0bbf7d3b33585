/*
 * Serves detail account groups for a paged picker list. The repository searches by level, text and
 * selected code. The handler then rewrites each row's Id to the trailing part of its code, sized
 * by the current login's DetailAccountGroupLength.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;

public class GetDetailAccountGroupItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
{
    /// <summary>
    /// Nullable, and forwarded as is, null included.
    /// </summary>
    public DetailAccountLevel? Level { get; set; }
}

internal sealed class GetDetailAccountGroupItemsQueryHandler : IRequestHandler<GetDetailAccountGroupItemsQuery, BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetDetailAccountGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>> Handle(GetDetailAccountGroupItemsQuery request, CancellationToken cancellationToken)
    {
        // Search, SelectedCode, Sort and PageNo come from the PagingComboItemParamDto base.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountGroupRepository.GetItemsAsync(request.Level, request.Search, request.SelectedCode, request.Sort, request.PageNo);

        // The length is read from the current login's token info on every call, not stored in the
        // handler.
        var level2Length = _tokenHelper.LoginInfo.DetailAccountGroupLength;

        // A null or empty page skips the loop and is returned unchanged.
        if (result.Result != null && result.Result.Any())
        {
            foreach (var dto in result.Result)
            {
                // Id is overwritten with Right(level2Length) of the code text. If Right keeps the trailing
                // characters, a length of three gives code 992005 the Id "005".
                dto.Id = dto.Code.ToString().Right(level2Length);
            }
        }

        return new BaseCommandResponse<ResultSet<DetailAccountGroupDto>> { Data = result };
    }
}
