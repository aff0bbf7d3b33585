/*
 * Deletes a user by code, then writes a log entry with the translated action text, the "Del"
 * marker and the code as text. It returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    internal sealed class DeleteUserCommandHandler : IRequestHandler<DeleteUserCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;

        public DeleteUserCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// The user goes with its links (roles, branches, stores, cash boxes, alarms seen); the
        /// code is logged after the delete.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteUserCommand request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The log is written only after DeleteAsync returns. If the delete throws, no log
            // entry is made and the exception propagates, since these two awaited steps on one
            // unit of work have no try/catch or explicit transaction here.
            await unitOfWork.UserRepository.DeleteAsync(request.Code);
            await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("حذف کاربر"),
                "Del", request.Code.ToString());
            // Data is always true once this point is reached; a failed delete never comes back as
            // false.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کاربر با موفقیت حذف شد")
            };
        }
    }
}
