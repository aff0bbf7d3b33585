/*
 * Overwrites an existing menu's fields with the values in the request and logs an Edit entry under
 * its code. The handler builds a fresh Menu entity from the shared menu fields plus the code,
 * passes it to UpdateAsync and then writes the log. No stored row is loaded first, so every
 * MenuParamDto field is taken from the request exactly as sent.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands
{
    [CacheInvalidate("MenuRelated")]
    public class UpdateMenuCommand : MenuParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Identifies the menu to update; passed as the fifth constructor argument, which
        /// CreateMenuCommand leaves out.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class UpdateMenuCommandHandler : IRequestHandler<UpdateMenuCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translator;
        public UpdateMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translator = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateMenuCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var entity = new Domain.Entities.Restaurant.MenuAggregate.Menu(
                request.Name,
                request.PriceListTypeCode,
                request.IsActive,
                request.Summary,
                request.Code
                );

            await unitOfWork.MenuRepository.UpdateAsync(entity);
            await unitOfWork.MenuRepository.InsertLogAsync(translator.GetValue("ویرایش منو"), "Edit", entity.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = translator.GetValue("ویرایش منو با موفقیت انجام شد") };
        }
    }
}
