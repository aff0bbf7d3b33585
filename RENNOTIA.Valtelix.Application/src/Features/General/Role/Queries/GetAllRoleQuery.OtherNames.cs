/*
 * Lists role headers. The handler takes a unit of work from the context and passes the query's
 * search text to the role repository's GetAllAsync. Whatever sequence comes back becomes the
 * response data, without a message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetAllRoleQuery : IRequest<BaseCommandResponse<IEnumerable<RoleHeaderDto>>>
{
    public string Search { get; set; }
}

internal sealed class GetAllRoleQueryHandler : IRequestHandler<GetAllRoleQuery, BaseCommandResponse<IEnumerable<RoleHeaderDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetAllRoleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<RoleHeaderDto>>> Handle(GetAllRoleQuery request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();

        // Search goes through unchanged, null or empty included, and the repository decides how
        // either is treated.
        var res = await db.RoleRepository.GetAllAsync(request.Search);

        return new BaseCommandResponse<IEnumerable<RoleHeaderDto>>
        {
            Data = res,
        };
    }
}
