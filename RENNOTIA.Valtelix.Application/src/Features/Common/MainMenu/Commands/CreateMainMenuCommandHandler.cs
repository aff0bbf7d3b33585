/*
 * Saves a new main-menu item and reports the outcome as a BaseCommandResponse that carries the
 * item. The command object is passed straight to the repository's InsertAsync. It is then mapped
 * to MenuItem with Mapster for the response, with translated success and failure texts.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    /// <summary>
    /// Stores the new item and returns it as the MenuItem entity; a failure comes back as a Failure
    /// result, like the other main-menu handlers.
    /// </summary>
    internal sealed class CreateMainMenuCommandHandler : IRequestHandler<CreateMainMenuCommand, BaseCommandResponse<MenuItem>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateMainMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<MenuItem>> Handle(CreateMainMenuCommand request, CancellationToken cancellationToken)
        {
            try
            {
                // The unit of work is fetched inside the try, so a failure to get it also becomes
                // a Failure result.
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                // The repository receives the command itself; no separate entity is built first.
                await unitOfWork.MainMenuRepository.InsertAsync(request);

                // The returned item is mapped from the command, not read back after the insert.
                return BaseCommandResponse<MenuItem>.Success(request.Adapt<MenuItem>(), _translate.GetValue("با موفقیت انجام شد"));
            }
            catch (Exception e)
            {
                // Every exception, from the unit of work, the insert or the mapping, becomes a
                // Failure with a translated general message followed by the exception text.
                return BaseCommandResponse<MenuItem>.Failure(_translate.GetValue("خطا در اجرای عملیات"), e.Message);
            }
        }
    }
}
