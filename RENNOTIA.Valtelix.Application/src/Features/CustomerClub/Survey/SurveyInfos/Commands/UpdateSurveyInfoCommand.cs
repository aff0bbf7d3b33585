/*
 * Updates a survey from a DTO. When the settings carry a user task code, it first sends an update
 * for that task built from the survey's name, dates, active flag, conditions and message settings.
 * It then rebuilds the survey entity with its question ids and settings and saves it through the
 * repository.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using Mapster;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
public class UpdateSurveyInfoCommand : IRequest<BaseCommandResponse<bool>>
{
	public SurveyInfoDto Data { get; set; }
}

internal sealed class UpdateSurveyInfoCommandHandler(
	IUnitOfWorkContext unitOfWorkContext,
	IMediator mediator) : IRequestHandler<UpdateSurveyInfoCommand, BaseCommandResponse<bool>>
{
	public async Task<BaseCommandResponse<bool>> Handle(UpdateSurveyInfoCommand request, CancellationToken cancellationToken)
	{
		// With no user task code, no task update is sent and the survey is still saved below.
		if (request.Data.Settings.UserTaskCode != null)
		{
			// The task is updated before the survey is saved, so an exception here ends the
			// handler before the repository is touched. Every condition must have Operator and
			// LogicalOperator set, because reading Value on an empty nullable throws.
			await mediator.Send(new UpdateUserTaskCommand()
			{
				Code = Convert.ToInt32(request.Data.Settings.UserTaskCode.Value),
				Name = request.Data.SurveyName,
				FromDateLocal = request.Data.StartDate.GetSystemDate(),
				ToDateLocal = request.Data.EndDate.GetSystemDate(),
				IsActive = request.Data.IsActive,
				ConditionsNew = request.Data.Conditions.Select(x => new RENNOTIA.Valtelix.Application.DTOs.General.UserTask.UserTaskConditionNewParamDto
				{
					Operator = x.Operator.Value,
					OperandValue1 = x.OperandValue1,
					LogicalOperator = x.LogicalOperator.Value.Adapt<LogicalOperators>(),
					OperandValue2 = x.OperandValue2,
					FieldName = x.FieldName,
					FieldType = x.FieldType
				}),

				Trigger = new()
				{
					Type = Domain.Enums.General.UserTaskTriggerType.CustomerClubSurveyTask
				},

				Message = new()
				{
					BeforeAfterType = Domain.Enums.General.UserTaskBeforeAfterType.After,
					Type = Domain.Enums.General.UserTaskActionTypeMessage.CustomerClubSurvey,
					SmsTemplateCode = Convert.ToInt32(request.Data.Settings.TemplateCode),
					SendType = request.Data.Settings.NotificationTypeId,
					ValueType = request.Data.Settings.NotificationDelay,
					TimeType = (Domain.Enums.General.UserTaskTimeType)request.Data.Settings.PeriodId
				}
			}, cancellationToken);
		}

		var unitOfWork = unitOfWorkContext.GetUnitOfWork();

		// The entity is constructed from the request with its Id set, rather than loaded from the
		// repository.
		var item = new SurveyInfo(request.Data.SurveyName, request.Data.StartDate, request.Data.EndDate,
			request.Data.IsActive, request.Data.Description)
		{
			Id = request.Data.Id
		};

		// Only question ids are passed on, and a question listed twice in the request reaches
		// AddQuestion twice.
		foreach (var question in request.Data.Questions)
		{
			item.AddQuestion(question.QuestionId);
		}

		//مدیریت تنظیمات نظرسنجی
		item.AddSetting(
		request.Data.Settings.HasWelcomeMessage,
		request.Data.Settings.TemplateCode,
		request.Data.Settings.NotificationTypeId,
		request.Data.Settings.TriggerId,
		request.Data.Settings.PeriodId,
		request.Data.Settings.ReceiverTypeId,
		request.Data.Settings.NotificationDelay,
		request.Data.Settings.UserTaskCode,
		request.Data.Settings.WelcomeTemplateCode,
		request.Data.Settings.GoodbyeTemplateCode,
		request.Data.Settings.HasGoodbyeMessage);

		// The repository's boolean is wrapped in Success either way, so a false update still
		// returns a success response.
		var result = await unitOfWork.SurveyInfoRepository.UpdateAsync(item);
		return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
	}
}
