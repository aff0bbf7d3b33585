/*
 * Creates a survey and, when its settings name a message template, a linked user task. The handler
 * first sends a CreateUserTaskCommand through MediatR, built from the survey's name, dates, active
 * flag and conditions. It then writes the returned task code into the incoming settings. Only
 * after that does it build the SurveyInfo aggregate with its questions and a single setting and
 * insert it, so the task code is stored with the survey. Reversing the order would save the survey
 * without that code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Mapster;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
public class CreateSurveyInfoCommand : IRequest<BaseCommandResponse<int>>
{
    /// <summary>
    /// Data and its Settings are read without null checks, so a caller must set both.
    /// </summary>
    public SurveyInfoDto Data { get; set; }
}
internal sealed class CreateSurveyInfoCommandHandler : IRequestHandler<CreateSurveyInfoCommand, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    public CreateSurveyInfoCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }
    public async Task<BaseCommandResponse<int>> Handle(CreateSurveyInfoCommand request, CancellationToken cancellationToken)
    {
        // With no template code, no task is created and UserTaskCode goes to AddSetting as the
        // caller supplied it.
        if (request.Data.Settings.TemplateCode != null)
        {
            // The task reuses the survey's name, dates and active flag. Its trigger is always
            // the survey task, as on update, and its message is an SMS template sent BEFORE it.
            var requestUserTask = new CreateUserTaskCommand
            {
                Name= request.Data.SurveyName,
                FromDateLocal= request.Data.StartDate.GetSystemDate(),
                ToDateLocal= request.Data.EndDate.GetSystemDate(),
                IsActive=request.Data.IsActive,
                ConditionsNew = request.Data.Conditions.Select(x => new UserTaskConditionNewParamDto
                {
                    Operator = x.Operator!.Value,
                    OperandValue1 = x.OperandValue1,
                    LogicalOperator = x.LogicalOperator!.Value.Adapt<LogicalOperators>(),
                    OperandValue2 = x.OperandValue2,
                    FieldName = x.FieldName,
                    FieldType = x.FieldType
                }),
                Trigger = new UserTaskTriggerParamDto()
                {
                    Type=UserTaskTriggerType.CustomerClubSurveyTask
                },
                Message = new UserTaskMessageParamDto()
                {
                    BeforeAfterType = UserTaskBeforeAfterType.BEFORE,
                    Type= UserTaskActionTypeMessage.SMSTemplate,
                    SmsTemplateCode = Convert.ToInt32(request.Data.Settings.TemplateCode.Value),
                    SendType=request.Data.Settings.NotificationTypeId,
                    ValueType=request.Data.Settings.NotificationDelay,
                    TimeType=(UserTaskTimeType)request.Data.Settings.PeriodId
                }
            };
            // The Select over Conditions is lazy, so a condition with a null Operator or
            // LogicalOperator throws InvalidOperationException only when the user task handler
            // enumerates it during this call.
            var resultTask  = await _mediator.Send(requestUserTask, cancellationToken);
            // Mutates the request DTO so the new task's code reaches AddSetting below.
            request.Data.Settings.UserTaskCode = resultTask.Data;
        }
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The entity's constructor takes the dates as given, while the task above received them
        // through GetSystemDate.
        var data = new SurveyInfo(request.Data.SurveyName, request.Data.StartDate, request.Data.EndDate,request.Data.IsActive,request.Data.Description);
        foreach(var item in request.Data.Questions)
        {
            // One question is added per entry, in the order the DTO lists them.
            data.AddQuestion(item.QuestionId);
        }
        data.AddSetting(request.Data.Settings.HasWelcomeMessage,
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
        // The int returned by InsertAsync becomes the response Data.
        var result = await unitOfWork.SurveyInfoRepository.InsertAsync(data);

        return BaseCommandResponse<int>.Success(result, message: "عملیات با موفقیت انجام شد");
    }
}
