/*
 * Creates a correspondent group and records it in the log. The handler builds the aggregate from
 * the command's name, summary, all-users flag, user list and code, inserts it, writes a log entry
 * tagged Ins, and returns the group's code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;

internal sealed class CreateCorrespondentGroupHandler : IRequestHandler<CreateCorrespondentGroupCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCorrespondentGroupHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.General.CorrespondentGroupAggregate.CorrespondentGroup(request.Name, request.Summary,
            request.IsAllUserCredit, request.Users, request.Code);
        // The insert comes before the log, so the log entry names a group that was stored. If
        // InsertAsync throws, no log entry is written.
        await unitOfWork.CorrespondentGroupRepository.InsertAsync(entity);
        await unitOfWork.CorrespondentGroupRepository.InsertLogAsync(_translate.GetValue("ایجاد گروه اشخاص"), "Ins",
            entity.Code.ToString());

        // The returned code is read from the entity after the insert, not from the request.
        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.InsertCustomerGroupOperationWasSuccessful };
    }
}
