/*
 * Deletes a campaign together with the user task linked to it. The handler reads the task code
 * from the campaign, sends a task-deletion command through the mediator, then deletes the campaign
 * and returns a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;
internal sealed class DeleteCampaignCommandHandler : IRequestHandler<DeleteCampaignCommand, BaseCommandResponse<bool>>
{
    private IMediator _mediator;
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    public DeleteCampaignCommandHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this._mediator = mediator;
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCampaignCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The code is read first because the lookup goes through the campaign id. After the
        // campaign is deleted, the linked task could no longer be found this way.
        var code =await unitOfWork.CampaignRepository.GetTaskCodeAsync(request.Id);
        await _mediator.Send(new DeleteUserTaskCommand { Code = code },cancellationToken);
        // The task deletion has already been awaited, so the campaign is removed only after that
        // command completes.
        await unitOfWork.CampaignRepository.DeleteByIdentityAsync(request.Id);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("کمپین با موفقیت حذف شد")
        };
    }
}
