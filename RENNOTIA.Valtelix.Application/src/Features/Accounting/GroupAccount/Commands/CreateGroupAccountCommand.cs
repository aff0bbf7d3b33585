/*
 * Handles the MediatR request that creates a group account. The command carries the fields it
 * inherits from GroupAccountParamDto. Its handler builds a domain GroupAccount from Name,
 * LatinName and Code and inserts it through the GroupAccountRepository of the current unit of
 * work. It then writes an "Ins" log entry keyed by the account code and returns that code with a
 * translated success message.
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
    /// Declares no members of its own; everything the handler reads comes from
    /// GroupAccountParamDto.
    /// </summary>
    public class CreateGroupAccountCommand : GroupAccountParamDto, IRequest<BaseCommandResponse<long>>
    {
    }


    internal sealed class CreateGroupAccountCommandHandler : IRequestHandler<CreateGroupAccountCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }


        public async Task<BaseCommandResponse<long>> Handle(CreateGroupAccountCommand request, CancellationToken cancellationToken)
        {
            // The unit of work is resolved once per call, so the insert and the log entry go
            // through the same instance.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The code is taken from the request, not generated here, so the caller must supply
            // it, for example from the max-code query.
            var entity = new Domain.Entities.Accounting.GroupAccount(request.Name, request.LatinName, request.Code);

            await unitOfWork.GroupAccountRepository.InsertAsync(entity);

            // The log text is resolved through ITranslate, and the code is stored as a string. The
            // log is written only after InsertAsync completes, so a failed insert leaves no log
            // entry.
            await unitOfWork.GroupAccountRepository.InsertLogAsync(_translate.GetValue("ایجاد گروه حساب جدید"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = string.Format(_translate.GetValue("حساب گروه {0} با موفقیت ثبت شد"), request.Name)
            };
        }
    }
}
