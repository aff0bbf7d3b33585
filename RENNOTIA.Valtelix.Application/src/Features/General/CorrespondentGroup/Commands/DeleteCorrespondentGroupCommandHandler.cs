/*
 * Deletes a correspondent group by its code, then writes a log entry tagged Del that carries that
 * code, and returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

internal sealed class
    DeleteCorrespondentGroupCommandHandler : IRequestHandler<DeleteCorrespondentGroupCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCorrespondentGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The delete runs first, so an exception from it stops the handler before any log entry is
        // written. The log uses the request's code because no entity is loaded.
        await unitOfWork.CorrespondentGroupRepository.DeleteAsync(request.Code);
        await unitOfWork.CorrespondentGroupRepository.InsertLogAsync(_translate.GetValue("حذف گروه اشخاص"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.DeleteCustomerGroupOperationWasSuccessful };
    }
}
