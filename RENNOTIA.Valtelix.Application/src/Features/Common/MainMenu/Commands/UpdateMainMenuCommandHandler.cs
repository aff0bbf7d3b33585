using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    /// <summary>
    /// Internal and sealed: code outside this assembly reaches it by sending UpdateMainMenuCommand
    /// through MediatR.
    /// </summary>
    internal sealed class UpdateMainMenuCommandHandler : IRequestHandler<UpdateMainMenuCommand, BaseCommandResponse<MenuItem>>
    {
        public UpdateMainMenuCommandHandler() { }

        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateMainMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Stores the item's new values and returns it as the MenuItem entity (members and add
        /// button taken by name); a failure comes back as a Failure result, like the other
        /// main-menu handlers.
        /// </summary>
        public async Task<BaseCommandResponse<MenuItem>> Handle(UpdateMainMenuCommand request, CancellationToken cancellationToken)
        {
            try
            {
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                await unitOfWork.MainMenuRepository.UpdateAsync(request);

                return BaseCommandResponse<MenuItem>.Success(request.Adapt<MenuItem>(), _translate.GetValue("با موفقیت انجام شد"));
            }
            catch (Exception e)
            {
                return BaseCommandResponse<MenuItem>.Failure(_translate.GetValue("خطا در اجرای عملیات"), e.Message);
            }
        }
    }
}
