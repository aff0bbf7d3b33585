/*
 * Replaces the full set of categories linked to a menu with a given ordered list. The handler
 * first clears the menu's existing category links. It then numbers each listed category from 1 in
 * list order through the category repository, and inserts one menu–category link per code. Finally
 * it writes an Edit log entry against the menu code. CreateMenuCommand sends this command through
 * the mediator to copy categories from another menu.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands
{
    [CacheInvalidate("MenuRelated")]
    public class AddCategoryToMenuCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code of the menu whose category links are replaced; also the key of the log entry.
        /// </summary>
        public short Code { get; set; }
        /// <summary>
        /// Ordered category codes; an empty sequence leaves the menu with no categories. The
        /// handler enumerates it twice, so a lazy query is evaluated twice.
        /// </summary>
        public IEnumerable<short> CategoriesCode { get; set; }
    }

    internal sealed class AddCategoryToMenuCommandHandler : IRequestHandler<AddCategoryToMenuCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translator;

        public AddCategoryToMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translator = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(AddCategoryToMenuCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Called with only the menu code, so it clears every existing link before the new set
            // is inserted and no link from the previous set survives.
            await unitOfWork.MenuRepository.DeleteCategoryAsync(request.Code);
            short orderNo = 1;
            // The order number is set through the category repository keyed by category code
            // alone, not by menu. Example: [5, 9, 2] sets category 5 to 1, 9 to 2 and 2 to 3; a
            // code listed twice keeps its last position and is linked twice.
            foreach (short categoryCode in request.CategoriesCode)
            {
                await unitOfWork.MenuCategoryRepository.UpdateOrderNoAsync(categoryCode, orderNo);
                orderNo++;
            }
            foreach (short categoryCode in request.CategoriesCode)
            {
                var entity = new Domain.Entities.Restaurant.MenuAggregate.Menu_MenuCategory(request.Code, categoryCode);
                await unitOfWork.MenuRepository.InsertCategoryAsync(entity);
            }

            await unitOfWork.MenuRepository.InsertLogAsync(translator.GetValue("تخصیص دسته بندی منو به منو"), "Edit", request.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = translator.GetValue("تخصیص دسته بندی منو به منو با موفقیت انجام شد") };
        }
    }
}
