/*
 * Merges one wizard step's edits from Data into the campaign being built in Model, which it
 * changes in place. The pair of CurrentStep and Data.Step picks which fields are copied. Only the
 * step-2 branch under CurrentStep 2 calls other handlers through MediatR: it loads the condition
 * configuration and fills club-group options the first time it is needed. Any pair with no branch,
 * including an unknown CurrentStep, leaves Model untouched. Handle returns a success response
 * carrying true on every path that does not throw.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands
{
    public class CampaignProgressModifyCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Accumulated campaign state across the wizard; every branch writes into it and none
        /// replaces it.
        /// </summary>
        public CampaignViewDto Model { get; set; }
        /// <summary>
        /// Values submitted for the step named by Data.Step; fields are read from it and copied
        /// into Model.
        /// </summary>
        public CampaignViewDto Data { get; set; }
        /// <summary>
        /// The wizard step the caller is on; combined with Data.Step it selects the branch in
        /// Handle.
        /// </summary>
        public short CurrentStep { get; set; }
    }

    internal sealed class CampaignProgressModifyCommandHandler : IRequestHandler<CampaignProgressModifyCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Used only in the step-2 branch to fetch condition configuration and club groups.
        /// </summary>
        private readonly IMediator _mediator;

        public CampaignProgressModifyCommandHandler(IMediator mediator)
        {
            this._mediator = mediator;
        }
        public async Task<BaseCommandResponse<bool>> Handle(CampaignProgressModifyCommand request, CancellationToken cancellationToken)
        {

            switch (request.CurrentStep)
            {
                case 1:
                    // Under CurrentStep 1, only a step-2 payload is merged; other payloads are
                    // ignored.
                    if (request.Data.Step == 2)
                    {
                        request.Model.Campaign.Conditions = request.Data.Campaign.Conditions;

                        // Notification is created if missing, so the template fields below have an
                        // object to land on.
                        request.Model.Campaign.Notification ??= new CampaignNotificationsDto();
                        request.Model.Campaign.Notification.TemplateCode = request.Data.Campaign.Notification.TemplateCode;
                        request.Model.Campaign.Notification.TemplateName = request.Data.Campaign.Notification.TemplateName;
                    }
                    break;
                case 2:
                    // Under CurrentStep 2, a step-1 payload brings general details, dates,
                    // discounts and product selection, and a step-3 payload brings notification
                    // timing.
                    if (request.Data.Step == 1)
                    {
                        request.Model.Campaign.Name = request.Data.Campaign.Name;
                        request.Model.Campaign.Description = request.Data.Campaign.Description;
                        request.Model.Campaign.IsActive = request.Data.Campaign.IsActive;
                        request.Model.Campaign.StartDateLocal = request.Data.Campaign.StartDateLocal;
                        // The DateTime is derived from the local value through GetSystemDate; a
                        // null result becomes DateTime.MinValue.
                        request.Model.Campaign.StartDate = request.Data.Campaign.StartDateLocal.GetSystemDate() ?? DateTime.MinValue;
                        request.Model.Campaign.StartTime = request.Data.Campaign.StartTime;

                        request.Model.Campaign.EndDateLocal = request.Data.Campaign.EndDateLocal;
                        // End date follows the same rule as the start date, falling back to
                        // DateTime.MinValue when GetSystemDate gives null.
                        request.Model.Campaign.EndDate = request.Data.Campaign.EndDateLocal.GetSystemDate() ?? DateTime.MinValue;
                        request.Model.Campaign.EndTime = request.Data.Campaign.EndTime;

                        request.Model.Campaign.Discounts = request.Data.Campaign.Discounts;
                        request.Model.IsAllProductSelected = request.Data.IsAllProductSelected;
                        // Configuration is loaded only while Model has none, so later step-1
                        // payloads reuse it and club-group options are not added to Combo1 a
                        // second time.
                        if (request.Model.ConditionConfig == null)
                        {
                            var conditionConfig = (await _mediator.Send(new GetCampaignConditionConfigQuery(), cancellationToken)).Data;
                            foreach (var item in conditionConfig)
                            {
                                // Only combo-type filters whose field is ClubGroupId get options;
                                // other entries keep whatever options the configuration query
                                // supplied.
                                if (item.FilterType == FilterType.Combo.ToString() 
                                    && item.FieldName == Domain.Enums.CustomerClub.CampaignConditionType.ClubGroupId.ToString())
                                {
                                    var groupResult = (await _mediator.Send(new GetClubGroupQuery(), cancellationToken)).Data;
                                    foreach (var group in groupResult)
                                    {
                                        // Each club group becomes one option, with its numeric Id
                                        // as a string and GroupName as the label.
                                        item.Combo1.Add(new ComboItemDto<string>
                                        {
                                            Id = group.Id.ToString(),
                                            Name = group.GroupName
                                        });
                                    }
                                }
                            }
                            // The filled list is stored on Model, and the null check above then
                            // skips this loading block on later visits.
                            request.Model.ConditionConfig = conditionConfig;
                        }
                    }
                    else if (request.Data.Step == 3)
                    {
                        // The offset fields need a Notification object, so one is created if
                        // earlier steps never made one.
                        request.Model.Campaign.Notification ??= new CampaignNotificationsDto();
                        request.Model.Campaign.Notification.Offset = request.Data.Campaign.Notification.Offset;
                        request.Model.Campaign.Notification.OffsetType = request.Data.Campaign.Notification.OffsetType;
                        request.Model.Campaign.Notification.SendType = request.Data.Campaign.Notification.SendType;
                    }
                    break;
                case 3:
                    // Under CurrentStep 3, a step-2 payload is merged exactly as it is under
                    // CurrentStep 1.
                    if (request.Data.Step == 2)
                    {
                        request.Model.Campaign.Conditions = request.Data.Campaign.Conditions;
                        request.Model.Campaign.Notification ??= new CampaignNotificationsDto();
                        request.Model.Campaign.Notification.TemplateCode = request.Data.Campaign.Notification.TemplateCode;
                        request.Model.Campaign.Notification.TemplateName = request.Data.Campaign.Notification.TemplateName;

                    }
                    else if (request.Data.Step == 3)
                    {
                        // This branch expects Model.Campaign.Notification to be set already,
                        // because it has no ??= before the assignments.
                        request.Model.Campaign.Notification.Offset = request.Data.Campaign.Notification.Offset;
                        request.Model.Campaign.Notification.OffsetType = request.Data.Campaign.Notification.OffsetType;
                        request.Model.Campaign.Notification.SendType = request.Data.Campaign.Notification.SendType;
                    }
                    break;
                default:
                    break;
            }

            // Reached whatever branch ran, so a true result does not show that any field was
            // copied.
            return BaseCommandResponse<bool>.Success(true, "عملیات با موفقیت انجام شد", SnackType.Default.GetDisplayName());
        }
    }
}
