using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "DeleteCorrespondentGroup")]
public class DeleteCorrespondentGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCorrespondentGroupCommandHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteCorrespondentGroupCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        
        // If DeleteAsync throws, the "Del" log entry below is never written.
        await uow.CorrespondentGroupRepository.DeleteAsync(request.Code);
        // The log key is the requested code as text, e.g. 42 becomes "42".
        await uow.CorrespondentGroupRepository.InsertLogAsync(translate.GetValue("حذف گروه اشخاص"), "Del", request.Code.ToString());

        // Data is always true; a failure shows up only as an exception.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.DeleteCustomerGroupOperationWasSuccessful
        };
    }
}
