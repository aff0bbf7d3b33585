/*
 * Looks up one main-menu entry by ID. The handler reuses the repository's list-returning GetAsync
 * with an ID filter and a one-entry include map. It then reduces the list with SingleOrDefault and
 * returns the result in a success response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries
{
    internal sealed class GetMainMenuQuery : IRequest<BaseCommandResponse<MenuItemsDto>>
    {
        public int ID { get; set; }
    }

    internal sealed class GetMainMenuHandler : IRequestHandler<GetMainMenuQuery, BaseCommandResponse<MenuItemsDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetMainMenuHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<MenuItemsDto>> Handle(GetMainMenuQuery request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            Dictionary<string, string> include = new Dictionary<string, string>
                {
                    {"ID", "TblMenuItems" },
                };
            var result = await unitOfWork.MainMenuRepository.GetAsync(
                x => x.ID == request.ID, include);

            // SingleOrDefault gives null when no entry has the ID, and Success is still returned
            // with that null. Two or more matches make it throw, and because this method has no
            // catch, that exception reaches the caller.
            var resultSingle = result.SingleOrDefault();
            

            return BaseCommandResponse<MenuItemsDto>.Success(resultSingle,
                "عملیات با موفقیت انجام شد");
        }
    }
}
