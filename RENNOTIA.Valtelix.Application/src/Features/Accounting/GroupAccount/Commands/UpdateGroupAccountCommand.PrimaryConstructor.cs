/*
 * Updates a group account. The handler builds a domain GroupAccount from the request and passes it
 * to the repository's UpdateAsync, then logs the edit and returns true with a localized message
 * that names the request's Name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
public class UpdateGroupAccountCommand : GroupAccountParamDto,
    IRequest<BaseCommandResponse<bool>>;

internal sealed class UpdateGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<UpdateGroupAccountCommand, BaseCommandResponse<bool>>

{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateGroupAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The entity is constructed from the request values alone, not read from storage first.
        var entity = new Domain.Entities.Accounting.GroupAccount(request.Name, request.LatinName, request.Code);

        await unitOfWork.GroupAccountRepository.UpdateAsync(entity);
        // Logged with action "Edit" under the request's code; UpdateGroupAccountValidator, shown
        // further down, separately checks that this code exists.
        await unitOfWork.GroupAccountRepository.InsertLogAsync(translate.GetValue("ویرایش گروه حساب"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(translate.GetValue("حساب گروه {0} با موفقیت ویرایش شد"), request.Name)
        };
    }
}
