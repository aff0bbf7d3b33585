/*
 * Fills the lookup lists that a survey edit model needs for a given wizard step, filling each list
 * only while it is still empty so that existing choices are kept. Step 2 loads trigger and filter
 * condition settings through the mediator and adds dropdown options to some filter conditions.
 * Step 3 builds notification and period choices from enums and loads receiver types through the
 * mediator. The model is changed in place and nothing is returned; any other step value leaves it
 * untouched.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey
{
    public class SurveyInitDataService : ISurveyInitDataService
    {
        /// <summary>
        /// Mediator that dispatches every query this service uses.
        /// </summary>
        private readonly IMediator cxm;
        public SurveyInitDataService(IMediator mediator)
        {
            cxm = mediator;
        }
        /// <summary>
        /// Reads Count on each list directly, so the model's lists must already exist; step values
        /// other than 2 or 3 match no case and do nothing.
        /// </summary>
        public async Task InitDataAsync(short step, SurveyModifyDto model, CancellationToken cancellationToken)
        {
            switch (step)
            {
                case 2:
                    {
                        // set condition config value
                        if (model.SurveyTrigger.Count==0)
                        {
                            // Replaces the empty list with the Data of the query response for the
                            // "Trigger" category.
                            model.SurveyTrigger = (await cxm.Send(new GetSurveyConditionConfigQuery { FilterCategory = "Trigger" }, cancellationToken)).Data;
                        }
                        // set SurveyCondition data
                        if (model.SurveyCondition.Count == 0)
                        {
                            model.SurveyCondition = (await cxm.Send(new GetSurveyConditionConfigQuery { FilterCategory = "Filter" }, cancellationToken)).Data;

                            // Only conditions of FilterType "Combo" whose FieldName is ClubGroupId
                            // or SaleModelCode get options appended to Combo1; other conditions
                            // keep what the query returned.
                            foreach (var item in model.SurveyCondition)
                            {
                                if (item.FilterType == "Combo")
                                {
                                    if (item.FieldName == "ClubGroupId")
                                    {
                                        // The query is sent with no filter set, and each group it
                                        // returns becomes one option, with the group id as text
                                        // and the group name.
                                        var lstConsult = (await cxm.Send(new GetClubGroupQuery { }, cancellationToken)).Data;
                                        foreach (var consult in lstConsult)
                                        {
                                            item.Combo1.Add(new ComboItemDto<string> { Id = consult.Id.ToString(), Name = consult.GroupName });
                                        }
                                    }
                                    if (item.FieldName == "SaleModelCode")
                                    {
                                        // Each SaleType member becomes an option whose Id is its
                                        // numeric value as text, for example a value of 1 gives Id
                                        // "1".
                                        var lstSaleModel = EnumHelper.ToList<SaleType>();
                                        foreach (var saleModel in lstSaleModel)
                                        {
                                            item.Combo1.Add(new ComboItemDto<string> { Id = saleModel.Value.ToString(), Name = saleModel.Description });
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        // set condition config action
                        if (model.SurveyNotificationType.Count==0)
                        {
                            // set SurveyNotificationType data
                            var lstEnumNotification = EnumHelper.ToList<NotificationType>();
                            // Notification choices come from the NotificationType enum rather than
                            // a query, using the enum value as text for ConditionId and its
                            // description for ConditionTitle.
                            foreach (var item in lstEnumNotification) { model.SurveyNotificationType.Add(new SurveyConditionConfigDto { ConditionId= item.Value.ToString(), ConditionTitle=item.Description}); }
                        }
                        if (model.SurveyReceiverType.Count==0)
                        {
                            // set SurveyReceiverType data
                            model.SurveyReceiverType =(await cxm.Send(new GetSurveyConditionConfigQuery { FilterCategory = "ReceiverType" }, cancellationToken)).Data;
                        }
                        // Period choices are built like the notification choices, from
                        // TimeIntervalForRobot.
                        if (model.SurveyPeriodType.Count==0)
                        {
                            //set SurveyPeriodType data
                            var lstTimeInterval = EnumHelper.ToList<TimeIntervalForRobot>();
                            foreach (var item in lstTimeInterval) { model.SurveyPeriodType.Add(new SurveyConditionConfigDto { ConditionId=item.Value.ToString(),ConditionTitle=item.Description}); }
                        }
                        break;
                    }

            }
        }
    }
}
