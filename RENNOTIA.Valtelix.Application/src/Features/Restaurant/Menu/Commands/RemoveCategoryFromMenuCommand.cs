/*
 * Unlinks one category from a menu and records the change as an Edit log entry against the menu
 * code. Unlike AddCategoryToMenuCommand, it removes a single link and does not renumber the order
 * numbers of the remaining categories.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands
{
    [CacheInvalidate("MenuRelated")]
    public class RemoveCategoryFromMenuCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Menu the link belongs to; also used as the log key.
        /// </summary>
        public short Code { get; set; }
        /// <summary>
        /// Category to unlink from that menu.
        /// </summary>
        public short CategoryCode { get; set; }
    }

    internal sealed class RemoveCategoryFromMenuCommandHandler : IRequestHandler<RemoveCategoryFromMenuCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translator;
        public RemoveCategoryFromMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translator = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(RemoveCategoryFromMenuCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The two-argument overload targets one menu–category pair, whereas the one-argument
            // overload used in AddCategoryToMenuCommand takes only the menu code.
            await unitOfWork.MenuRepository.DeleteCategoryAsync(request.Code, request.CategoryCode);
            await unitOfWork.MenuRepository.InsertLogAsync(translator.GetValue("حذف دسته بندی منو از منو"), "Edit", request.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = translator.GetValue("حذف دسته بندی منو از منو با موفقیت انجام شد") };
        }
    }
}
