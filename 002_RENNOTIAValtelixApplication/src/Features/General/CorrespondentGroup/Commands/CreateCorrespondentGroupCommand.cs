using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

[Display(Name = "CreateCorrespondentGroup")]
public class CreateCorrespondentGroupCommand : CorrespondentGroupParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Hidden from generated forms. It goes in as the last constructor argument and may be null.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public long? Code { get; set; }
}

internal sealed class CreateCorrespondentGroupHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateCorrespondentGroupCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.General.CorrespondentGroupAggregate.CorrespondentGroup(request.Name, request.Summary, request.IsAllUserCredit, request.Users, request.Code);

        await uow.CorrespondentGroupRepository.InsertAsync(entity);
        // The log is written only after InsertAsync returns, under action "Ins". Its key is read
        // from entity.Code rather than the nullable request.Code.
        await uow.CorrespondentGroupRepository.InsertLogAsync(translate.GetValue("ایجاد گروه اشخاص"), "Ins", entity.Code.ToString());

        // The response code also comes from the entity, so caller and log see the same value.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.InsertCustomerGroupOperationWasSuccessful
        };
    }
}
