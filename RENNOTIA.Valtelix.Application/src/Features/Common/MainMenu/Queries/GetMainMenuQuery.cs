/*
 * Fetches one main-menu record by ID through MediatR. The handler gets a unit of work, queries the
 * menu repository with an ID filter plus an include map, and returns the single match wrapped in a
 * success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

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
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<MenuItemsDto>> Handle(GetMainMenuQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The include map is keyed by the DTO type name, with a related table name as its
            // value, and is handed to GetAsync.
            var include = new Dictionary<string, string>() {
                       { nameof(MenuItemsDto), "TblMenuItems" }
                };

            // SingleOrDefault gives null when nothing matches and throws when more than one row
            // matches.
            var mainmenu = (await unitOfWork.MainMenuRepository.GetAsync(x => x.ID == request.ID, include)).SingleOrDefault();

            // A null result is still reported as success; this message is not translated, and no
            // exception is caught here.
            return BaseCommandResponse<MenuItemsDto>.Success(mainmenu, "عملیات با موفقیت انجام شد", "");
        }
    }

}
