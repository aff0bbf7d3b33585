/*
 * Answers the bulletin list query with one repository call that takes the validation state,
 * filter, sort and page number, and returns a paged ResultSet of BulletinsDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries;

internal sealed class GetBulletinListQueryHandler
    : IRequestHandler<GetListBulletinQuery, BaseCommandResponse<ResultSet<BulletinsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBulletinListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<BulletinsDto>>>
        Handle(GetListBulletinQuery request, CancellationToken cancellationToken)
    {
        // GetValueOrDefault turns a missing ValidationState into the enum's default (value zero),
        // so the repository always receives a concrete state, and an omitted state is sent as that
        // member.
        var entities = await _unitOfWorkContext.GetUnitOfWork()
            .BulletinRepository
            .GetAllAsync(request.ValidationState.GetValueOrDefault(), request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<BulletinsDto>> { Data = entities };
    }
}
