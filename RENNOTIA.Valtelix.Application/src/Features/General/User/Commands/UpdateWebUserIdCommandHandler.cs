/*
 * Stores a web user id on the user given by request.Code in the database named by the request. It
 * then logs the registration as "Edit" in that same database and returns true without a message.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    internal sealed class
        UpdateWebUserIdCommandHandler : IRequestHandler<UpdateWebUserIdCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;

        public UpdateWebUserIdCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateWebUserIdCommand request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Both the update and the log go to request.DatabaseName rather than the caller's
            // token database, so they land together in one database.
            await unitOfWork.UserRepository.UpdateWebUserIdAsync(request.Code, request.WebUserId,
                request.DatabaseName);
            await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("ثبت نام کاربر کلود")
                , "Edit", request.Code.ToString(), request.DatabaseName);
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
    }
}
