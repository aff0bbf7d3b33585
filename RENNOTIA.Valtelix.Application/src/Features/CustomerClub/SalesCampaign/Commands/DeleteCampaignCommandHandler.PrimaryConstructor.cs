/*
 * Deletes a sales campaign together with its user task. It reads the campaign's task code, sends a
 * DeleteUserTaskCommand through the mediator, then deletes the campaign by id. It returns true
 * with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;

internal sealed class DeleteCampaignCommandHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteCampaignCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCampaignCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The code is looked up by campaign id, so it has to be read before the campaign is
        // deleted.
        var code = await unitOfWork.CampaignRepository.GetTaskCodeAsync(request.Id);
        await mediator.Send(new DeleteUserTaskCommand { Code = code }, cancellationToken);
        // If deleting the task throws, this line is never reached and the campaign stays.
        await unitOfWork.CampaignRepository.DeleteByIdentityAsync(request.Id);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("کمپین با موفقیت حذف شد")
        };
    }
}
