/*
 * Asks the user repository of the current unit of work, through HasConnectiveUserAsync, for a
 * yes-or-no answer about the named database and returns it as the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    /// <summary>
    /// Besides the paging and combo fields inherited from PagingComboItemParamDto, the request adds
    /// DatabaseName, which is the only value the handler forwards.
    /// </summary>
    public class GetHasConnectiveUserQuery: PagingComboItemParamDto, IRequest<BaseCommandResponse<bool>>, IBaseRequest
    {
        public string? DatabaseName { get; set; }
    }

    internal sealed class GetHasConnectiveUserQueryHandler : IRequestHandler<GetHasConnectiveUserQuery, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;


        public GetHasConnectiveUserQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        
        public async Task<BaseCommandResponse<bool>>
            Handle(GetHasConnectiveUserQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().UserRepository.HasConnectiveUserAsync(request.DatabaseName);
            return new BaseCommandResponse<bool> { Data = result };
        }
    }
}
