/*
 * Edits a correspondent group. The handler rebuilds the whole aggregate from the command,
 * including its user list, passes it to UpdateAsync, and then logs the change under the Edit tag
 * with the request's code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

internal sealed class
    UpdateCorrespondentGroupCommandHandler : IRequestHandler<UpdateCorrespondentGroupCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCorrespondentGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity carries only what the command sends, because the stored group is not read
        // first.
        var entity = new Domain.Entities.General.CorrespondentGroupAggregate.CorrespondentGroup(request.Name, request.Summary,
            request.IsAllUserCredit, request.Users, request.Code);

        await unitOfWork.CorrespondentGroupRepository.UpdateAsync(entity);
        // Logging follows the update, so a failed update leaves no Edit entry. Data is true on
        // every path that returns.
        await unitOfWork.CorrespondentGroupRepository.InsertLogAsync(_translate.GetValue("ویرایش گروه اشخاص"), "Edit",
            request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.EditCustomerGroupOperationWasSuccessful };
    }
}
