/*
 * Fills the empty option lists of a SurveyModifyDto for step 2 or step 3, using MediatR queries
 * for configured conditions and club groups and enum lists for fixed choices. A list that already
 * has items is left as it is, so calling again neither re-queries it nor adds duplicates.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey
{
    public class SurveyInitDataService(IMediator mediator) : ISurveyInitDataService
    {
        private IMediator _mediator = mediator;

        /// <summary>
        /// Changes the model in place. Only steps 2 and 3 have cases, so any other step returns
        /// with the model unchanged.
        /// </summary>
        public async Task InitDataAsync(short step, SurveyModifyDto model, CancellationToken cancellationToken)
        {
            switch (step)
            {
                case 2:
                    {
                        // Each list is loaded only when it is empty, so choices already on the
                        // model are kept.
                        if (model.SurveyTrigger.Count == 0)
                            model.SurveyTrigger = (await _mediator.Send(new GetSurveyConditionConfigQuery { FilterCategory = "Trigger" }, cancellationToken)).Data;


                        if (model.SurveyCondition.Count == 0)
                        {
                            // The fetched "Filter" conditions replace the list, and the loop below
                            // then adds options to its combo fields.
                            model.SurveyCondition = (await _mediator.Send(new GetSurveyConditionConfigQuery { FilterCategory = "Filter" }, cancellationToken)).Data;
                            foreach (var item in model.SurveyCondition)
                            {
                                // Only Combo conditions named ClubGroupId or SaleModelCode get
                                // options here; other combo fields keep whatever Combo1 the query
                                // returned.
                                if (item.FilterType == "Combo")
                                {
                                    if (item.FieldName == "ClubGroupId")
                                    {
                                        // Each club group becomes an option, with its Id converted
                                        // to a string and GroupName as the display name.
                                        var data = (await _mediator.Send(new GetClubGroupQuery(), cancellationToken)).Data;
                                        foreach (var group in data)
                                            item.Combo1.Add(new ComboItemDto<string> { Id = group.Id.ToString(), Name = group.GroupName });

                                        // Skips the SaleModelCode check, since a condition matches
                                        // only one field name.
                                        continue;
                                    }
                                    if (item.FieldName == "SaleModelCode")
                                    {
                                        // Each SaleType entry becomes an option, with its Value as
                                        // a string for Id and its Description as Name.
                                        var data = EnumHelper.ToList<SaleType>();
                                        foreach (var group in data)
                                            item.Combo1.Add(new ComboItemDto<string> { Id = group.Value.ToString(), Name = group.Description });

                                        continue;
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 3:
                    {

                        if (model.SurveyNotificationType.Count == 0)
                        {
                            // NotificationType entries are appended as condition items, with the
                            // value string as ConditionId and the description as ConditionTitle.
                            var items = EnumHelper.ToList<NotificationType>();
                            foreach (var item in items)
                                model.SurveyNotificationType.Add(new SurveyConditionConfigDto
                                {
                                    ConditionId = item.Value.ToString(),
                                    ConditionTitle = item.Description
                                });
                        }
                        if (model.SurveyReceiverType.Count == 0)
                            model.SurveyReceiverType = (await _mediator.Send(new GetSurveyConditionConfigQuery { FilterCategory = "ReceiverType" }, cancellationToken)).Data;

                        if (model.SurveyPeriodType.Count == 0)
                        {
                            // Period choices are built from TimeIntervalForRobot, using the same
                            // value and description mapping as the notification types.
                            var items = EnumHelper.ToList<TimeIntervalForRobot>();
                            foreach (var item in items)
                                model.SurveyPeriodType.Add(new SurveyConditionConfigDto
                                {
                                    ConditionId = item.Value.ToString(),
                                    ConditionTitle = item.Description
                                });
                        }
                        break;
                    }
            }
        }
    }
}
