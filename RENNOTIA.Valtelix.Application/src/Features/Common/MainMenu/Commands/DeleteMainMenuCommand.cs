/*
 * Deletes one main-menu entry by Id through MediatR. The handler takes a unit of work from the
 * injected context and asks the menu repository to delete by identity. It wraps the outcome in a
 * BaseCommandResponse<bool>, and any exception is caught and returned as a failure rather than
 * propagated.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    public class DeleteMainMenuCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Id { get; set; }

    }

    internal sealed class DeleteMainMenuCommandHandler : IRequestHandler<DeleteMainMenuCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITranslate _translate;

        public DeleteMainMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;

            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteMainMenuCommand request, CancellationToken cancellationToken)
        {
            try
            {
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                await unitOfWork.MainMenuRepository.DeleteByIdentityAsync(request.Id);

                // Success always carries true together with a message passed through the
                // translator.
                return BaseCommandResponse<bool>.Success(true, _translate.GetValue("با موفقیت انجام شد"), "");
            }
            catch (Exception ex)
            {
                // The exception's message travels back in the response instead of being rethrown,
                // so callers must inspect the response to detect a failed delete.
                return BaseCommandResponse<bool>.Failure(_translate.GetValue("خطا در اجرای عملیات"), ex.Message);
            }
        }
    }

}
