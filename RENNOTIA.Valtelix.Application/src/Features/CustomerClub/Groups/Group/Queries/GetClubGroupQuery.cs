/*
 * Answers a filtered read of club groups. The caller supplies a predicate written against
 * ClubGroupDto plus an alias map. The handler converts the predicate to one over the ClubGroup
 * entity with Mapster, the repository runs it together with the alias map, and the entities it
 * returns are mapped back to DTOs inside a success response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq.Expressions;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;

public class GetClubGroupQuery : IRequest<BaseCommandResponse<IEnumerable<ClubGroupDto>>>
{
    public Expression<Func<ClubGroupDto, bool>> predicate { get; set; }
    /// <summary>
    /// Passed unchanged to the repository's GetAsync alongside the converted predicate.
    /// </summary>
    public Dictionary<string, string> aliasMap { get; set; }
}

internal sealed class GetClubGroupQueryHandler : IRequestHandler<GetClubGroupQuery, BaseCommandResponse<IEnumerable<ClubGroupDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetClubGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<ClubGroupDto>>> Handle(GetClubGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The repository filters entities, not DTOs, so the DTO-based filter is converted before
        // the call.
        var predicate = request.predicate.Adapt<Expression<Func<ClubGroup, bool>>>();
        return BaseCommandResponse<IEnumerable<ClubGroupDto>>.Success(
                       (await unitOfWork.ClubGroupRepository.GetAsync(predicate, request.aliasMap)).Adapt<IEnumerable<ClubGroupDto>>(),
                       "عملیات با موفقیت انجام شد",
                       string.Empty
                   );
    }

}
