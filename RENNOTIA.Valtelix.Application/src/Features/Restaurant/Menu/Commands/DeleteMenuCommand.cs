/*
 * Deletes a menu by its code and writes a Del log entry for it. The repository delete is awaited
 * before the log, so an exception from the delete skips the log entry. On success the handler
 * returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands
{
    [CacheInvalidate("MenuRelated")]
    public class DeleteMenuCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code of the menu to delete; also the key of the log entry.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class DeleteMenuCommandHandler : IRequestHandler<DeleteMenuCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translator;
        public DeleteMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translator = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteMenuCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.MenuRepository.DeleteAsync(request.Code);
            await unitOfWork.MenuRepository.InsertLogAsync(translator.GetValue("حذف منو"), "Del", request.Code.ToString());

            // Data is true whenever execution reaches this line; failures from the awaited calls
            // surface as exceptions, not as a false result.
            return new BaseCommandResponse<bool> { Data = true, Message = translator.GetValue("منو با موقیت حذف شد") };
        }
    }
}
