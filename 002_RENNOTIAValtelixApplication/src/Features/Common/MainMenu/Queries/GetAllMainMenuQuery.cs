using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries
{
    public sealed class GetAllMainMenuQuery : IRequest<BaseCommandResponse<IEnumerable<MenuItemsDto>>>
    {
        public short menuAppId { get; set; }
    }

    /// <summary>
    /// Returns the menu items for an app; errors during the query come back as a Failure response
    /// rather than as an exception.
    /// </summary>
    public sealed class GetAllMainMenuHandler : IRequestHandler<GetAllMainMenuQuery, BaseCommandResponse<IEnumerable<MenuItemsDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITranslate _translate;

        public GetAllMainMenuHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;

            _translate = translate;
        }

        public async Task<BaseCommandResponse<IEnumerable<MenuItemsDto>>> Handle(GetAllMainMenuQuery request, CancellationToken cancellationToken)
        {
            // Obtained outside the try, so a failure here propagates to the caller instead of
            // becoming a Failure response.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            try
            {
                // Keys name the DTO and its AddButton member, values name tables; both go to
                // GetAsync together with the filter.
                var include = new Dictionary<string, string>() 
                {
                    {nameof(MenuItemsDto), "TblMenuItems" },
                    {"MenuItemsDto.AddButton", "TblMenuAddButtons" },

                };

                var mainmenu = await unitOfWork.MainMenuRepository.GetAsync(x => (x.MenuAppId == request.menuAppId && x.Caption.Contains("zz")) || (x.AddButton.IsActive_AddButt == true), include);

                return BaseCommandResponse<IEnumerable<MenuItemsDto>>.Success(mainmenu, "عملیات با موفقیت انجام شد",""); ;

            }
            catch (Exception ex)
            {
                return BaseCommandResponse<IEnumerable<MenuItemsDto>>.Failure(_translate.GetValue("خطا در اجرای عملیات"), ex.Message);
            }
        }
    }
}
