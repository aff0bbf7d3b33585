/*
 * Lists role headers matching a search text. The handler forwards the search unchanged to the role
 * repository and wraps the returned rows as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetAllRoleQuery : IRequest<BaseCommandResponse<IEnumerable<RoleHeaderDto>>>
{
    public string Search { get; set; }
}

internal sealed class GetAllRoleQueryHandler : IRequestHandler<GetAllRoleQuery, BaseCommandResponse<IEnumerable<RoleHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllRoleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<RoleHeaderDto>>> Handle(GetAllRoleQuery request, CancellationToken cancellationToken)
    {
        // The search is passed as given, null or empty included. How it is matched against roles
        // is decided by GetAllAsync, and no filtering or paging happens here.
        var result = await _unitOfWorkContext.GetUnitOfWork().RoleRepository.GetAllAsync(request.Search);

        return new BaseCommandResponse<IEnumerable<RoleHeaderDto>>()
        {
            Data = result,
        };
    }
}
