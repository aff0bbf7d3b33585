using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "UpdateCorrespondentGroup")]
public class UpdateCorrespondentGroupCommand : CorrespondentGroupParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// This key is required here, unlike the nullable Code on the create command.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateCorrespondentGroupCommandHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateCorrespondentGroupCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        
        // The group, Users included, is built from the request alone, not loaded first.
        // UpdateAsync receives only what the request carries.
        var entity = new Domain.Entities.General.CorrespondentGroupAggregate.CorrespondentGroup(request.Name, request.Summary, request.IsAllUserCredit, request.Users, request.Code);

        await uow.CorrespondentGroupRepository.UpdateAsync(entity);
        // The "Edit" entry is logged only after UpdateAsync completes.
        await uow.CorrespondentGroupRepository.InsertLogAsync(translate.GetValue("ویرایش گروه اشخاص"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.EditCustomerGroupOperationWasSuccessful
        };
    }
}
