/*
 * Creates a campaign and the one-time SMS user task that is tied to it. The run time of the task
 * is the campaign's start date and time moved earlier by the notification offset. The task is
 * created first through MediatR, and the id it returns is stored on the new Campaign. Discounts
 * and their targets are then added to the aggregate, and it is inserted through the repository
 * from the current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands
{
    /// <summary>
    /// Inherits CampaignParamDto, so the request carries the campaign fields such as Name,
    /// StartDate and Notification directly.
    /// </summary>
    public class CreateCampaignCommand : CampaignParamDto, IRequest<BaseCommandResponse<int>>
    { }
    internal sealed class CreateCampaignCommandHandler : IRequestHandler<CreateCampaignCommand, BaseCommandResponse<int>>
    {
        private readonly IMediator _mediator;
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public CreateCampaignCommandHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext)
        {
            _mediator = mediator;
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<int>> Handle(CreateCampaignCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // StartTime is read as "hours:minutes" and added to StartDate. For example, "09:30"
            // gives the start date at 09:30. A value without a colon would fail at index [1].
            DateTime taskRunDateTime = request.StartDate
                .AddHours(request.StartTime.Split(":")[0].ToInt())
                .AddMinutes(request.StartTime.Split(":")[1].ToInt());


            // The offset is subtracted in the unit named by OffsetType. With StartTime "09:30",
            // offset 2 in Hour gives 07:30 on the start date, and offset 1 in Day gives 09:30 on
            // the previous day. Any other OffsetType leaves the time unchanged.
            if (request.Notification.OffsetType == UserTaskTimeType.Minutes)
            {
                taskRunDateTime = taskRunDateTime.AddMinutes(-1 * request.Notification.Offset);
            }
            if (request.Notification.OffsetType == UserTaskTimeType.Hour)
            {
                taskRunDateTime = taskRunDateTime.AddHours(-1 * request.Notification.Offset);
            }
            if (request.Notification.OffsetType == UserTaskTimeType.Day)
            {
                taskRunDateTime = taskRunDateTime.AddDays(-1 * request.Notification.Offset);
            }



            // The notification is a date-based task that runs once at taskRunDateTime, with no end
            // date or time, and sends the template SMS. The raw offset and its unit are also
            // passed to it as ValueType and TimeType.
            var taskResult = await _mediator.Send(new CreateUserTaskCommand
            {
                Name = request.Name,
                FromDateLocal = taskRunDateTime.GetSystemDate(),
                FromTime = taskRunDateTime.GetFullTime(),
                ToDateLocal = string.Empty,
                ToTime = string.Empty,
                IsActive = request.IsActive,
                ConditionsNew = request.Conditions,
                Trigger = new UserTaskTriggerParamDto
                {
                    Type = UserTaskTriggerType.DateBased,
                    Schedule = new UserTaskScheduleParamDto
                    {
                        Cycle = Application.Enums.General.CycleType.Once
                    },
                },
                Message = new UserTaskMessageParamDto
                {
                    BeforeAfterType = UserTaskBeforeAfterType.Start,
                    Type = UserTaskActionTypeMessage.sms,
                    SmsTemplateCode = request.Notification.TemplateCode,
                    SendType = (short)request.Notification.SendType,
                    ValueType = request.Notification.Offset,
                    TimeType = request.Notification.OffsetType
                }
            }, cancellationToken);

            // The task's returned Data is converted with ToInt and becomes the campaign's task
            // link, which GetCampaignByTaskCodeQuery later resolves back to this campaign.
            var campaign = new Campaign(request.Name, request.StartDate, request.StartTime, request.EndDate, request.EndTime, request.Description, request.IsActive, taskResult.Data.ToInt());

            // A null Discounts list, or a null Targets list on a discount, simply adds nothing.
            if (request.Discounts != null)
            {
                foreach (var discount in request.Discounts)
                {
                    // AddDiscount returns the discount it created, and targets are attached to
                    // that discount.
                    var campaignDis = campaign.AddDiscount(discount.MinPurchaseAmount, discount.Amount, discount.IsPercent, discount.MaxAmount);
                    if (discount.Targets != null)
                    {
                        foreach (var target in discount.Targets)
                        {
                            campaignDis.AddTarget(target.Code, target.PropertyCode);
                        }
                    }
                }
            }
            await unitOfWork.CampaignRepository.InsertAsync(campaign);

            // Returns campaign.Id as it stands after InsertAsync.
            return BaseCommandResponse<int>.Success(campaign.Id, "عملیات با موفقیت انجام شد", Application.Enums.General.SnackType.Default.GetDisplayName());
        }

    }
}
