/*
 * Handles the request that edits a group account. The handler builds a new GroupAccount from the
 * request's Name, LatinName and Code and passes it to UpdateAsync on the current unit of work's
 * repository. It then logs an "Edit" entry and returns true with a translated message.
 * UpdateGroupAccountValidator checks that the code exists.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands
{
    /// <summary>
    /// Has the same shape as the create command because both inherit GroupAccountParamDto.
    /// </summary>
    public class UpdateGroupAccountCommand : GroupAccountParamDto, IRequest<BaseCommandResponse<bool>>
    {

    }

    internal sealed class UpdateGroupAccountCommandHandler : IRequestHandler<UpdateGroupAccountCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public UpdateGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateGroupAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The stored entity is not loaded first. UpdateAsync receives a fresh object holding
            // only these three values, and Code is the only key this handler provides.
            var entity = new Domain.Entities.Accounting.GroupAccount(request.Name, request.LatinName, request.Code);

            await unitOfWork.GroupAccountRepository.UpdateAsync(entity);

            // Written only after UpdateAsync completes, under the same code as the update.
            await unitOfWork.GroupAccountRepository.InsertLogAsync(_translate.GetValue("ویرایش گروه حساب"), "Edit", request.Code.ToString());

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = string.Format(_translate.GetValue("حساب گروه {0} با موفقیت ویرایش شد"), request.Name)
            };
        }
    }
}
