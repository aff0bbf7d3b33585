/*
 * Creates a survey record from a SurveyInfoDto in two stages. When the settings carry an SMS
 * template code, a CreateUserTaskCommand is sent through the mediator first, and the task code it
 * returns is written back into the settings DTO. The handler then builds a SurveyInfo entity, adds
 * every listed question id, attaches the settings and inserts the entity through the unit of
 * work's repository. The task must be created before AddSetting runs, because AddSetting reads
 * UserTaskCode from that same DTO.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Club;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using Mapster;
using Utils;



namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;


public class CreateSurveyInfoCommand : IRequest<BaseCommandResponse<int>>
{
    public SurveyInfoDto Data { get; set; }

}

#region Handler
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
        // With a null TemplateCode no task is created, and UserTaskCode keeps whatever value
        // arrived in the request.
        if (request.Data.Settings.TemplateCode != null)
        {
            // Start and end dates are converted with GetSystemDate, and each condition is
            // projected into a UserTaskConditionNewParamDto. Every condition needs both Operator
            // and LogicalOperator set, because reading Value on a null nullable throws
            // InvalidOperationException. The trigger type, before/after type and message type are
            // fixed values. Send type, delay and time type come from the settings, and PeriodId is
            // cast straight to UserTaskTimeType.
            var result  = await _mediator.Send(new CreateUserTaskCommand
            {
                Name = request.Data.SurveyName,
                FromDateLocal = request.Data.StartDate.GetSystemDate(),
                ToDateLocal = request.Data.EndDate.GetSystemDate(),
                IsActive = request.Data.IsActive,
                ConditionsNew = request.Data.Conditions.Select(x => new UserTaskConditionNewParamDto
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
                    Type = Domain.Enums.General.UserTaskTriggerType.اطلاع_رسانی_نظرسنجی
                },
                Message = new()
                {
                    BeforeAfterType = Domain.Enums.General.UserTaskBeforeAfterType.قبلا,
                    Type = Domain.Enums.General.UserTaskActionTypeMessage.ارسال_پیامک,
                    SmsTemplateCode = Convert.ToInt32(request.Data.Settings.TemplateCode.Value),
                    SendType = request.Data.Settings.NotificationTypeId,
                    ValueType = request.Data.Settings.NotificationDelay,
                    TimeType = (Domain.Enums.General.UserTaskTimeType)request.Data.Settings.PeriodId
                }
            }, cancellationToken);

            // Writing the returned Data into the request's settings is how the task code reaches
            // AddSetting below.
            request.Data.Settings.UserTaskCode = result.Data;
        }

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var newModel = new SurveyInfo(request.Data.SurveyName, request.Data.StartDate, request.Data.EndDate, request.Data.IsActive, request.Data.Description);
        // Questions are added one by one in list order, and any handling of repeated ids is left
        // to AddQuestion.
        foreach (var item in request.Data.Questions)
        {
            newModel.AddQuestion(item.QuestionId);

        }
        newModel.AddSetting(request.Data.Settings.HasWelcomeMessage, request.Data.Settings.TemplateCode, request.Data.Settings.NotificationTypeId, request.Data.Settings.TriggerId,
                            request.Data.Settings.PeriodId, request.Data.Settings.ReceiverTypeId, request.Data.Settings.NotificationDelay, request.Data.Settings.UserTaskCode, 
                            request.Data.Settings.WelcomeTemplateCode, request.Data.Settings.GoodbyeTemplateCode, request.Data.Settings.HasGoodbyeMessage
                        );
        // The int returned by InsertAsync is passed back as the response data.
        var insertResult = await unitOfWork.SurveyInfoRepository.InsertAsync(newModel);

        return BaseCommandResponse<int>.Success(insertResult);
    }
}
#endregion
