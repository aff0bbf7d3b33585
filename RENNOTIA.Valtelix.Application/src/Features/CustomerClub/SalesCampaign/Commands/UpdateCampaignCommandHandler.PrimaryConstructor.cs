/*
 * Updates a sales campaign and the scheduled SMS reminder tied to it. The handler joins the start
 * date with the start time, then moves that moment back by the notification offset. It sends an
 * UpdateUserTaskCommand through the mediator for the task code stored on the campaign. It then
 * rebuilds the Campaign aggregate from the request, with its discounts and their targets, and
 * passes it to the repository. If the task update throws, the campaign is not saved.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;
using static Utils.DateExtensions;
using static Utils.TextExtensions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;

internal sealed class UpdateCampaignCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator) : IRequestHandler<UpdateCampaignCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCampaignCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var date = request.StartDate;
        // StartTime is split on ':', with the first part added as hours and the second as minutes.
        // For example, "14:30" on a midnight StartDate gives 14:30 that day. A value with no ':'
        // throws on index 1.
        date = date.AddHours(request.StartTime.Split(":")[0].ToInt());
        var targetTime = date.AddMinutes(request.StartTime.Split(":")[1].ToInt());
        // At most one of the three unit checks matches. Any other OffsetType leaves the target at
        // the start time. For example, 14:30 with Offset 2 in Hours becomes 12:30.
        if (request.Notification.OffsetType == UserTaskTimeType.Minutes)
        {
            targetTime = targetTime.AddMinutes(-1 * request.Notification.Offset);
        }

        if (request.Notification.OffsetType == UserTaskTimeType.Hours)
        {
            targetTime = targetTime.AddHours(-1 * request.Notification.Offset);
        }

        if (request.Notification.OffsetType == UserTaskTimeType.Days)
        {
            targetTime = targetTime.AddDays(-1 * request.Notification.Offset);
        }

        // The stored task code tells UpdateUserTaskCommand which task to edit.
        var old = await unitOfWork.CampaignRepository.GetTaskCodeAsync(request.Id);
        // The reminder is a one-time time trigger with an empty end date and end time. The raw
        // offset and unit also go into the message as ValueType and TimeType.
        await mediator.Send(new UpdateUserTaskCommand
        {
            Code = old,
            Name = request.Name,
            FromDateLocal = targetTime.GetSystemDate(),
            FromTime = targetTime.GetFullTime(),
            ToDateLocal = "",
            ToTime = "",
            IsActive = request.IsActive,
            ConditionsNew = request.Conditions,
            Trigger = new UserTaskTriggerParamDto
            {
                Type = UserTaskTriggerType.Time,
                Schedule = new UserTaskScheduleParamDto
                {
                    Cycle = CycleType.Once
                }
            },
            Message = new UserTaskMessageParamDto
            {
                BeforeAfterType = UserTaskBeforeAfterType.Before,
                Type = UserTaskActionTypeMessage.Sms,
                SmsTemplateCode = request.Notification.TemplateCode,
                SendType = (short)request.Notification.SendType,
                ValueType = request.Notification.Offset,
                TimeType = request.Notification.OffsetType
            }
        }, cancellationToken);
        // The aggregate is built anew with the request Id rather than loaded, so it holds only
        // what the request carries.
        var entity = new Campaign(request.Name, request.StartDate, request.StartTime, request.EndDate, request.EndTime, request.Description, request.IsActive, null, request.Id);
        // Null discount or target lists are skipped, which gives a campaign with no discounts or a
        // discount with no targets.
        if (request.Discounts != null)
            foreach (var discountDto in request.Discounts)
            {
                var campaignDiscount = entity.AddDiscount(discountDto.MinPurchaseAmount,
                    discountDto.Amount, discountDto.IsPercent, discountDto.MaxAmount);
                if (discountDto.Targets != null)
                    foreach (var campaignTargetParamDto
                             in discountDto.Targets)
                    {
                        campaignDiscount.AddTarget(campaignTargetParamDto.Code, campaignTargetParamDto.PropertyCode);
                    }
            }

        await unitOfWork.CampaignRepository.UpdateAsync(entity);
        // Unlike the delete handler, this message is not passed through ITranslate.
        return BaseCommandResponse<bool>.Success(data: true, message: "عملیات با موفقیت انجام شد");
    }
}
