/*
 * Answers GetAllMainMenuQuery with the main-menu items that pass a filter, as MenuItemsDto objects
 * in a BaseCommandResponse. The handler gets a unit of work and builds a map of related data to
 * load. It then runs a filtered GetAsync on the main-menu repository and wraps the result.
 * Exceptions become a Failure response with a translated error text and the exception message.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries
{

    public sealed class GetAllMainMenuHandler : IRequestHandler<GetAllMainMenuQuery, BaseCommandResponse<IEnumerable<MenuItemsDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public GetAllMainMenuHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<IEnumerable<MenuItemsDto>>> Handle(GetAllMainMenuQuery request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            try
            {
                // Handed to GetAsync as its include map: the keys name MenuItemsDto and its
                // AddButton path, and the values are the matching Tbl names.
                Dictionary<string, string> include = new Dictionary<string, string>
                {
                    {"MenuItemsDto", "TblMenuItems" },
                    {"MenuItemsDto.AddButton", "TblMenuAddButtons" }
                };

                // An item is kept when its MenuAppId equals the request's menuAppId and its
                // Caption contains "zz", or, whatever its app, when its AddButton is active.
                var result = await unitOfWork.MainMenuRepository.GetAsync(
                    x => ((x.MenuAppId == request.menuAppId && x.Caption.Contains("zz")) || x.AddButton.IsActive == true)
                    , include);



                return BaseCommandResponse<IEnumerable<MenuItemsDto>>.Success(result, "عملیات با موفقیت انجام شد");
            }
            catch (Exception e)
            {
                return BaseCommandResponse<IEnumerable<MenuItemsDto>>.Failure(_translate.GetValue("خطا در اجرای عملیات"), e.Message);
            }
        }
    }
}
