/*
 * Updates a sales campaign and the one-time scheduled user task that sends its notification. The
 * handler computes the notification moment from the campaign start, moved back by the configured
 * offset. It then sends an update for the task found by the campaign's task code. Finally it
 * rebuilds the campaign aggregate, with its discounts and their targets, from the request and
 * saves it. The task update is awaited before the campaign is written.
 */
using System;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;



public class UpdateCampaignCommand : CampaignParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Id { get; set; }
}


internal sealed class UpdateCampaignCommandHandler : IRequestHandler<UpdateCampaignCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private MediatR.IMediator _mediator;

    public UpdateCampaignCommandHandler(IUnitOfWorkContext unitOfWorkContext, MediatR.IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCampaignCommand request, CancellationToken cancellationToken)
    {
        
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var time = request.StartDate;

        // StartTime is split on ":" and used as hours then minutes. For example, "09:30" adds 9
        // hours and 30 minutes to StartDate. A value without a ":" has no second part for the
        // minutes step.
        time = time.AddHours(request.StartTime.Split(":")[0].ToInt());
        var date = time.AddMinutes(request.StartTime.Split(":")[1].ToInt());
        // The offset is subtracted so the notification comes before the start. With "09:30" and an
        // Hour offset of 2, the date lands at 07:30 on the start day. Offset types other than
        // these three leave the date at the campaign start.
        if (request.Notification.OffsetType == UserTaskTimeType.Minutes)
        {
            date = date.AddMinutes(-1 * request.Notification.Offset);
        }


        if (request.Notification.OffsetType == UserTaskTimeType.Hour)
        {
            date = date.AddHours(-1 * request.Notification.Offset);
        }

        if (request.Notification.OffsetType == UserTaskTimeType.Day)
        {
            date = date.AddDays(-1 * request.Notification.Offset);
        }

        var code = await unitOfWork.CampaignRepository.GetTaskCodeAsync(request.Id);
        await _mediator.Send(new UpdateUserTaskCommand
        {
            Code = code,
            Name = request.Name,
            FromDateLocal = date.GetSystemDate(),
            FromTime = date.GetFullTime(),
            ToDateLocal = "",
            ToTime = "",
            IsActive = request.IsActive,
            ConditionsNew = request.Conditions,
            Trigger = new UserTaskTriggerParamDto
            {
                Type = UserTaskTriggerType.Specificscheduler,
                Schedule = new UserTaskScheduleParamDto
                {
                    Cycle = CycleType.Once
                }
            },
            Message = new UserTaskMessageParamDto
            {
                BeforeAfterType = UserTaskBeforeAfterType.After,
                Type = UserTaskActionTypeMessage.CustomerClubCampaign,
                SmsTemplateCode = request.Notification.TemplateCode,
                SendType = (short)request.Notification.SendType,
                ValueType = request.Notification.Offset,
                TimeType = request.Notification.OffsetType
            }
        },cancellationToken);






        // The aggregate is built from the request, carrying the existing Id, instead of being
        // loaded from storage. Anything not set here comes from the request alone.
        var saleCampaignAggregate = new Campaign(request.Name, request.StartDate, request.StartTime, request.EndDate,
            request.EndTime, request.Description, request.IsActive,Id:request.Id);

        // Null discount or target lists are skipped, so the campaign is saved without them. Each
        // target is attached to the discount that AddDiscount returned for its item.
        if (request.Discounts != null)
            foreach (var item in request.Discounts)
            {
                var discount = saleCampaignAggregate.AddDiscount(item.MinPurchaseAmount, item.Amount, item.IsPercent, item.MaxAmount);

                if (item.Targets != null)
                    foreach (var target in item.Targets)
                    {
                        discount.AddTarget(target.Code, target.PropertyCode);
                    }
            }

 



        await unitOfWork.CampaignRepository
            .UpdateAsync(saleCampaignAggregate);

        // True is returned once the repository update completes. The success message here is not
        // passed through translation.
        return Responses.BaseCommandResponse<bool>.Success(true, "عملیات با موفقیت انجام شد");


    }
}
