/*
 * Drives a multi-step survey editor. Each call reads the step the user is on (CurrentStep) and the
 * step being requested (Data.Step), copies the user's input from request.Data onto request.Model,
 * and loads the option lists the next screen needs. request.Model carries state across calls, so
 * its selected questions, conditions, settings and lookup lists build up step by step.
 * InitDataAsync fills lookup lists through MediatR queries only while they are empty, so moving
 * back and forth does not reload them. The move from step 3 with Data.Step 3 assembles a
 * SurveyInfoDto from the model and sends a create or update command.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands
{
    internal sealed class SurveyProgressModifyCommandHandler : IRequestHandler<SurveyProgressModifyCommand, BaseCommandResponse<SurveyModifyDto>>
    {
        /// <summary>
        /// This is the only dependency the handler keeps; every lookup query and the final create
        /// or update command go through it.
        /// </summary>
        private IMediator _mediator;
        public SurveyProgressModifyCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator _mediator)
        {
            this._mediator = _mediator;
        }
        /// <summary>
        /// The work is chosen by the pair (CurrentStep, Data.Step). Any pair not matched below
        /// leaves the model untouched and still returns success. Data is read for Step before any
        /// null check, so a request must carry Data.
        /// </summary>
        public async Task<BaseCommandResponse<SurveyModifyDto>> Handle(SurveyProgressModifyCommand request, CancellationToken cancellationToken)
        {
            // The response carries this freshly built DTO, not request.Model; all updates in this
            // method are made on request.Model.
            SurveyModifyDto result = new SurveyModifyDto();
            switch (request.CurrentStep)
            {
                case 1:
                    {
                        // سوال های مورد نظر در مرحله 2
                        if (request.Data.Step == 1)
                        {
                            // Questions are loaded only when some were selected; with an empty
                            // selection the model keeps its earlier questions and survey.
                            if (request.Data != null && request.Data.SelectedSurveyQuestion.Count > 0)
                            {
                                // Only the Ids of the posted questions are used. Full question
                                // records are fetched again, so the model holds what the query
                                // returns rather than the posted fields.
                                var question = await _mediator.Send(new GetQuestionsByIdsQuery()
                                {
                                    Ids = request.Data.SelectedSurveyQuestion.Select(x => x.Id).ToList()
                                }, cancellationToken);
                                request.Model.SelectedSurveyQuestion = question.Data;
                                request.Model.Survey = request.Data.Survey;
                            }
                        }
                        else if (request.Data.Step == 2)
                        {
                            // سوال های مورد نظر در مرحله 3
                            var questionsResponse = await _mediator.Send(new GetQuestionsByIdsQuery()
                            {
                                Ids = request.Data.SelectedSurveyQuestion.Select(x => x.Id).ToList()
                            }, cancellationToken);
                            // This branch has no empty-selection guard, unlike the Data.Step 1
                            // branch, so an empty list still sends the query and replaces the
                            // model's questions with its result.
                            request.Model.SelectedSurveyQuestion = questionsResponse.Data;
                            request.Model.Survey = request.Data.Survey;

                        }

                    }
                    break;
                case 2:
                    {
                        // if user click next step
                        if (request.Data.Step == 1)
                        {
                            // init  Survey Trigger & condition
                            await InitDataAsync(2, request.Model);
                            // Only these five survey fields are taken from the posted survey. Id
                            // and any other fields on Model.Survey stay as they were, which keeps
                            // an existing survey's Id for the later update.
                            request.Model.Survey.StartDateLocal = request.Data.Survey.StartDateLocal;
                            request.Model.Survey.EndDateLocal = request.Data.Survey.EndDateLocal;
                            request.Model.Survey.IsActive = request.Data.Survey.IsActive;
                            request.Model.Survey.Description = request.Data.Survey.Description;
                            request.Model.Survey.SurveyName = request.Data.Survey.SurveyName;
                        }
                        else if (request.Data.Step == 3)
                        {
                            // ذخیره شرایط انتخاب شده
                            request.Data.SurveySetting.HasWelcomeMessage = request.Model.SurveySetting.HasWelcomeMessage;
                            // The four fields are copied from the model into Data first. After
                            // Data.SurveySetting is adapted onto the model, they keep the model's
                            // values while every other setting comes from the post. Example: if
                            // the model has TriggerId 4 and the post says 9, the model ends with
                            // 4.
                            request.Data.SurveySetting.TemplateCode = request.Model.SurveySetting.TemplateCode;
                            request.Data.SurveySetting.TemplateText = request.Model.SurveySetting.TemplateText;
                            request.Data.SurveySetting.TriggerId = request.Model.SurveySetting.TriggerId;
                            // init model
                            request.Model.SurveySetting = request.Data.SurveySetting.Adapt<SurveySettingDto>();

                        }
                    }
                    break;
                case 3:
                    {
                        // if user click next step
                        if (request.Data.Step == 2)
                        {
                            // Loads the notification, receiver and period option lists before the
                            // conditions are stored.
                            await InitDataAsync(3, request.Model);
                            // With no posted conditions, the model keeps its earlier conditions
                            // and settings unchanged.
                            if (request.Data != null && request.Data.SelectedSurveyConditions.Count > 0)
                            {
                                // get survey info id
                                var surveyInfoId = request.Model.SelectedSurveyConditions?.FirstOrDefault()?.SurveyInfoId;
                                // Every posted condition is stamped with the SurveyInfoId of the
                                // model's first stored condition, or 0 when there is none.
                                // Example: stored conditions with SurveyInfoId 12 make each new
                                // one 12; a model with no conditions gives 0.
                                request.Data.SelectedSurveyConditions.ForEach(x => { x.SurveyInfoId = surveyInfoId ?? 0; });
                                // send filter to surveyDto
                                request.Model.SelectedSurveyConditions = request.Data.SelectedSurveyConditions.Adapt<List<SurveyConditionsDto>>();
                                // The direction is reversed from the Data.Step 3 branches: here
                                // the four fields are taken from the post onto the model.
                                request.Model.SurveySetting.TemplateCode = request.Data.SurveySetting.TemplateCode;
                                request.Model.SurveySetting.TemplateText = request.Data.SurveySetting.TemplateText;
                                request.Model.SurveySetting.TriggerId = request.Data.SurveySetting.TriggerId;
                                request.Model.SurveySetting.HasWelcomeMessage = request.Data.SurveySetting.HasWelcomeMessage;

                            }
                        }
                        else if (request.Data.Step == 3)
                        {
                            // ذخیره تنظیمات پیام
                            request.Data.SurveySetting.HasWelcomeMessage = request.Model.SurveySetting.HasWelcomeMessage;
                            // This is the same merge as in step 2: the model's welcome, template
                            // and trigger values survive while the other setting fields come from
                            // Data.
                            request.Data.SurveySetting.TemplateCode = request.Model.SurveySetting.TemplateCode;
                            request.Data.SurveySetting.TemplateText = request.Model.SurveySetting.TemplateText;
                            request.Data.SurveySetting.TriggerId = request.Model.SurveySetting.TriggerId;
                            // init model
                            request.Model.SurveySetting = request.Data.SurveySetting.Adapt<SurveySettingDto>();
                            // Upsert survey
                            SurveyInfoDto surveyInfo = new SurveyInfoDto
                            {
                                StartDate = request.Model.Survey.StartDateLocal.GetSystemDate() ?? DateTime.Now,
                                EndDate = request.Model.Survey.EndDateLocal.GetSystemDate() ?? DateTime.Now,
                                IsActive = request.Model.Survey.IsActive,
                                Description = request.Model.Survey.Description,
                                Id = request.Model.Survey.Id,
                                SurveyName = request.Model.Survey.SurveyName,
                                // map shrayet
                                Conditions = request.Model.SelectedSurveyConditions.Adapt<List<SurveyConditionsDto>>(),
                                // map questions
                                Questions = request.Model.SelectedSurveyQuestion.Select(x => new SurveyQuestionDto { QuestionId = x.Id, SurveyInfoId = request.Model.Survey.Id }).ToList(),
                                // map setting
                                Settings = request.Model.SurveySetting.Adapt<SurveySettingDto>()
                            };
                            // The DTO above is built from the model alone. Its dates come from
                            // GetSystemDate on the local values and fall back to DateTime.Now when
                            // that gives null. Each selected question becomes a link carrying the
                            // current survey Id, which is 0 for a survey not yet created. An Id of
                            // 0 marks a new survey.
                            if (surveyInfo.Id == 0)
                            {
                                // create; the new Id goes on the model, so a repeat submit updates it
                                request.Model.Survey.Id = (await _mediator.Send(new CreateSurveyInfoCommand()
                                {
                                    Data = surveyInfo
                                })).Data;
                            }
                            else
                            {
                                // update
                                await _mediator.Send(new UpdateSurveyInfoCommand()
                                {
                                    Data = surveyInfo
                                });
                            }
                        }

                    }
                    break;
            }
            // This is reached for every step pair, including ones that changed nothing.
            return BaseCommandResponse<SurveyModifyDto>.Success(result, "عملیات با موفقیت انجام شد");
        }
        #region Private Methods
        /// <summary>
        /// Fills option lists on the model for the screen of the given step. Each list is loaded
        /// only while it is empty, so the first call per model does the fetching and later calls
        /// reuse the lists. Steps other than 2 and 3 do nothing.
        /// </summary>
        private async Task InitDataAsync(short step , SurveyModifyDto model)
        {
            switch (step)
            {
                case 2:
                    {
                        // Triggers and filters come from the same condition query and are told
                        // apart by FilterCategory.
                        if (model.SurveyTrigger.Count == 0)
                            model.SurveyTrigger = (await _mediator.Send(new GetSurveyConditionQuery() { FilterCategory = "Trigger" })).Data;
                        if (model.SurveyCondition.Count == 0)
                        {
                            // Combo options are added only in this block, right after the filter
                            // list is fetched, so they are not added again on later calls.
                            model.SurveyCondition = (await _mediator.Send(new GetSurveyConditionQuery() { FilterCategory = "Filter" })).Data;
                            foreach (var item in model.SurveyCondition)
                            {
                                if (item.FilterType == "Combo")
                                {
                                    if (item.ConditionId == "1")
                                    {
                                        // The group query runs once for each Combo filter with
                                        // ConditionId "1". Each club group becomes an option whose
                                        // Id is the group Id as text.
                                        var groups = (await _mediator.Send(new GetClubGroupQuery())).Data;
                                        foreach (var group in groups)
                                        {
                                            item.Combo1.Add(new ComboItemDto<string> { Id = group.Id.ToString(), Name = group.GroupName });
                                        }
                                    }
                                    if (item.ConditionId == "2")
                                    {
                                        // Options for ConditionId "2" are the SaleType enum
                                        // values, with the value as text for Id and its
                                        // description as Name.
                                        foreach (var saleType in EnumHelper.ToList<Domain.Enums.CustomerClub.SaleType>())
                                        {
                                           item.Combo1.Add(new ComboItemDto<string> { Id = saleType.Value.ToString(), Name = saleType.Description });
                                        }
                                    }

                                }

                            }
                        }

                    }
                    break;
                case 3:
                    {
                        // This list is appended to rather than replaced, so the empty check is
                        // what keeps repeat calls from adding duplicate entries.
                        if (model.SurveyNotificationType.Count == 0)
                            foreach (var item in EnumHelper.ToList<NotificationType>())
                            {
                                // Notification types come from the NotificationType enum. Each
                                // value is written as text to fit ConditionId.
                                model.SurveyNotificationType.Add(new SurveyConditionConfigDto { ConditionId = item.Value.ToString(), ConditionTitle = item.Description });
                            }
                        // Receiver types come from the condition query, like triggers and filters.
                        if (model.SurveyReceiverType.Count == 0)
                            model.SurveyReceiverType = (await _mediator.Send(new GetSurveyConditionQuery() { FilterCategory = "ReceiverType" })).Data;
                        // Period types are appended the same way as notification types, so the
                        // empty check again prevents duplicates.
                        if (model.SurveyPeriodType.Count == 0)
                        {
                            foreach (var item in EnumHelper.ToList<TimeIntervals>())
                            {
                                // Period choices come from the TimeIntervals enum. Each value is
                                // written as text to fit ConditionId.
                                model.SurveyPeriodType.Add(new SurveyConditionConfigDto { ConditionId = item.Value.ToString(), ConditionTitle = item.Description });
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
