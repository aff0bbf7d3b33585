using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    /// <summary>
    /// Combo-box source for users: code, name and whether the user is an admin. PageNo -1 returns
    /// every user.
    /// </summary>
    public class GetUserItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<UserItemDto>>>
    {
    }

    internal sealed class GetUserItemsQueryHandler : IRequestHandler<GetUserItemsQuery, BaseCommandResponse<ResultSet<UserItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetUserItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<UserItemDto>>>
            Handle(GetUserItemsQuery request, CancellationToken cancellationToken)
        {
            // The selected code is sorted first, so the combo shows the current choice whether or
            // not it falls on the requested page.
            var result = await _unitOfWorkContext.GetUnitOfWork().UserRepository.GetItemsAsync(request.Search,
                request.SelectedCode, request.PageNo ?? -1);
            return new BaseCommandResponse<ResultSet<UserItemDto>> { Data = result };
        }
    }
}
