/*
 * Creates a menu from the shared menu fields and can seed it with the categories of an existing
 * menu. The handler builds the Menu entity, inserts it and logs an Ins entry under the entity's
 * code. When CopyCode is set, it reads that menu's categories and forwards their codes, in the
 * order returned, to AddCategoryToMenuCommand through the mediator. The response carries the new
 * menu's code.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands
{
    [CacheInvalidate("MenuRelated")]
    public class CreateMenuCommand : MenuParamDto, IRequest<BaseCommandResponse<short>>
    {
        /// <summary>
        /// Code of a menu whose categories are copied; null creates the menu with no categories.
        /// </summary>
        public short? CopyCode { get; set; }
    }

    internal sealed class CreateMenuCommandHandler : IRequestHandler<CreateMenuCommand, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translator;
        private readonly IMediator mediator;
        public CreateMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translator = translate;
            this.mediator = mediator;
        }

        public async Task<BaseCommandResponse<short>> Handle(CreateMenuCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var entity = new Domain.Entities.Restaurant.MenuAggregate.Menu(
                request.Name,
                request.PriceListTypeCode,
                request.IsActive,
                request.Summary
                );

            await unitOfWork.MenuRepository.InsertAsync(entity);
            // The log and the returned code read entity.Code after InsertAsync, so the insert must
            // run before both.
            await unitOfWork.MenuRepository.InsertLogAsync(translator.GetValue("ایجاد منو جدید"), "Ins", entity.Code.ToString());

            if (request.CopyCode.HasValue)
            {
                var oldCats = await unitOfWork.MenuRepository.GetCategoriesAsync(request.CopyCode.Value);
                // Going through the mediator reuses the replace-and-reorder steps, so each copied
                // category's order number is rewritten to its position in the source list.
                await mediator.Send(new AddCategoryToMenuCommand()
                {
                    CategoriesCode = oldCats.Select(c => c.Code),
                    Code = entity.Code
                });
            }

            return new BaseCommandResponse<short> { Data = entity.Code, Message = translator.GetValue("ایجاد منو با موفقیت انجام شد") };
        }
    }
}
