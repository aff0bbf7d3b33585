/*
 * Creates a group account. The handler builds a domain GroupAccount from the request's Name,
 * LatinName and Code, inserts it through the current unit of work's repository, then writes a log
 * entry and returns the code with a localized success message. Both repository calls use the one
 * unit of work fetched at the start of Handle.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
public class CreateGroupAccountCommand : GroupAccountParamDto,
    IRequest<BaseCommandResponse<long>>;

internal sealed class CreateGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<CreateGroupAccountCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateGroupAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The type is fully qualified because the enclosing namespace ends in GroupAccount, which
        // would otherwise resolve to the namespace instead of the entity.
        var entity = new Domain.Entities.Accounting.GroupAccount(request.Name, request.LatinName, request.Code);

        await unitOfWork.GroupAccountRepository.InsertAsync(entity);
        // The log is written after the insert, tagged "Ins" and keyed by the entity's code as a
        // string; if the insert throws, no log is written.
        await unitOfWork.GroupAccountRepository.InsertLogAsync(translate.GetValue("ایجاد گروه حساب جدید"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = string.Format(translate.GetValue("حساب گروه {0} با موفقیت ثبت شد"), request.Name)
        };
    }
}
