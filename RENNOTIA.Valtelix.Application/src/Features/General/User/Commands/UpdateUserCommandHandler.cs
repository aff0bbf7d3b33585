/*
 * Updates an existing user by loading its stored record, applying protective rules to the request
 * and rebuilding a User aggregate with its roles. The aggregate is saved through UpdateAsync and
 * the change is logged as "Edit". The stored record supplies values the request may not change or
 * has left blank.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    internal sealed class UpdateUserCommandHandler : IRequestHandler<UpdateUserCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        private ITokenHelper _tokenHelper;

        public UpdateUserCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateUserCommand request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The stored user is read first because its IsActive, IsAdmin and Password may replace
            // request values below.
            var oldUserDto = await unitOfWork.UserRepository.GetAsync(request.Code);
            // A user editing their own account keeps their stored IsActive and IsAdmin. For
            // example, if caller 5 edits user 5 and sends IsActive false while the stored value is
            // true, true is saved, so nobody can deactivate themselves.
            if (oldUserDto.Code == _tokenHelper.LoginInfo.UserCode.ToInt())
            {
                request.IsActive = oldUserDto.IsActive;
                request.IsAdmin = oldUserDto.IsAdmin;
            }

            // This check runs after the self-edit rule, so for a caller whose token is not an
            // admin, IsAdmin ends up false even on their own record.
            if (_tokenHelper.LoginInfo.IsAdminUser.Not()) request.IsAdmin = false;
            // An empty password means "keep the current one". The stored value is passed through
            // DecodeStringDotNet here and through CodeStringDotNet again below.
            if (request.Password!.IsEmpty()) request.Password = oldUserDto.Password.DecodeStringDotNet();

            // Unlike creation, no WebUserId is passed to the aggregate here.
            var user = new Domain.Entities.General.UserAggregate.User(request.Name,
                request.Password.CodeStringDotNet(),
                request.CorrespondentCode, request.MobileNo, request.Email
                , request.Summary
                , request.IsAdmin, request.IsActive, request.ForceChangePass, request.PicThumb
                , request.IsValtelixInterface, request.Code);
            if (request.Roles is not null)
                foreach (var roleCode in request.Roles)
                    user.AddRole(roleCode);

            await unitOfWork.UserRepository.UpdateAsync(user);
            await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("ویرایش کاربر"),
                "Edit", user.Code.ToString());
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کاربر با موفقیت ویرایش شد")
            };
        }
    }
}
