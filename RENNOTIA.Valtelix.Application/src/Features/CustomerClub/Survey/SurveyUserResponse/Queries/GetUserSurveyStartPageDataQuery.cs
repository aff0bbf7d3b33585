/*
 * Prepares the opening state of a customer's survey session and stores it in the session. The
 * handler fetches the survey through the mediator, checks participation and loads the invoice
 * along with the welcome and goodbye templates. It renders both messages with the message builder,
 * loads the questions and returns a model whose CurrentQuestionNumber marks the start step. Every
 * lookup is its own mediator query bound to the request's DatabaseName, so all data comes from the
 * same database.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.UserSurveyResponse;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Queries;

public class GetUserSurveyStartPageDataQuery : IRequest<BaseCommandResponse<UserSurveyModelDto>>
{
    public int SurveyId { get; set; }
    public long? FactorCode { get; set; }
    public short? FiscalYear { get; set; }
    public long? CustomerCode { get; set; }
    public string SessionId { get; set; }
    public string DatabaseName { get; set; }
    public string LockSerial { get; set; }
    public string? CompanyImage { get; set; }
}

internal sealed class GetUserSurveyStartPageDataQueryHandler(
    IMediator mediator,
    IMessageBuilder _messageBuilder,
    ISessionService session) :
    IRequestHandler<GetUserSurveyStartPageDataQuery, BaseCommandResponse<UserSurveyModelDto>>
{
    /// <summary>
    /// The start state (or the -2/-3 state) is kept in the session under "survey_" plus the session id, where
    /// UserSurveyProgressCommand takes each step from.
    /// </summary>
    public async Task<BaseCommandResponse<UserSurveyModelDto>> Handle(GetUserSurveyStartPageDataQuery request,
        CancellationToken cancellationToken)
    {
        var start = await StartAsync(request, cancellationToken);
        session.Set($"survey_{request.SessionId}", start.Data);
        return start;
    }

    private async Task<BaseCommandResponse<UserSurveyModelDto>> StartAsync(GetUserSurveyStartPageDataQuery request,
        CancellationToken cancellationToken)
    {
        // A null survey short-circuits with state -3 before any other lookup, carrying only the
        // company image.
        var survey = await GetSurveyAsync(request.SurveyId, request.DatabaseName, cancellationToken);

        if (survey == null)
        {
            return BaseCommandResponse<UserSurveyModelDto>.Success(
                new UserSurveyModelDto { CurrentQuestionNumber = -3, CompanyImage = request.CompanyImage });
        }

        // Without a customer code (null or 0), allow keeps its false default, so the -2 state is
        // returned; with a customer code, the flow goes on only when the participation query
        // returns true. Example: a CustomerCode of 0 gives -2 without sending any query.
        var allow = BaseCommandResponse<bool>.Success(false);
        if (request.CustomerCode != 0 && request.CustomerCode != null)
            allow = await CheckAllowAsync(request.SurveyId, request.CustomerCode.Value, request.DatabaseName, cancellationToken);
        if (allow != null && !allow.Data)
        {
            return BaseCommandResponse<UserSurveyModelDto>.Success(
                new UserSurveyModelDto
                    { IsAllowedUser = allow.Data, SurveyName = survey.Survey.SurveyName, CurrentQuestionNumber = -2,CompanyImage = request.CompanyImage });
        }

        // A null FactorCode yields no invoice; a null FiscalYear is passed as 0 here and to both
        // message builds.
        var invoice = await GetInvoiceAsync(request.FactorCode, request.FiscalYear.GetValueOrDefault(), request.DatabaseName, cancellationToken);

        // A missing setting or template code gives a null template, which is still handed to
        // BuildMessage.
        var welcomeTemplate = await GetTemplateAsync(
            survey?.SurveySetting?.WelcomeTemplateCode, request.DatabaseName, cancellationToken);
        var welcome = _messageBuilder.BuildMessage(welcomeTemplate, invoice, request.FiscalYear.GetValueOrDefault());

        var goodbyeTemplate = await GetTemplateAsync(
            survey?.SurveySetting?.GoodbyeTemplateCode, request.DatabaseName, cancellationToken);
        var goodbyeMessage = _messageBuilder.BuildMessage(goodbyeTemplate, invoice, request.FiscalYear.GetValueOrDefault());

        var questions = await GetSurveyQuestionsAsync(request.SurveyId, request.DatabaseName, cancellationToken);

        // CurrentQuestionNumber is -1 when the welcome text is non-empty, so the welcome page
        // comes first, and 0 otherwise; StartTime uses local server time and UserCode falls back
        // to 0.
        return BaseCommandResponse<UserSurveyModelDto>.Success(new UserSurveyModelDto
            {
                SurveyQuestions = questions,
                WelcomeMessage = welcome,
                GoodByeMessage = goodbyeMessage,
                StartTime = DateTime.Now,
                UserCode = request.CustomerCode.GetValueOrDefault(),
                CurrentQuestionNumber = string.IsNullOrEmpty(welcome) ? 0 : -1,
                SurveyId = request.SurveyId,
                SerialFactor = request.FactorCode,
                FiscalYear = request.FiscalYear,
                SurveyName = survey?.Survey?.SurveyName,
                IsAllowedUser = true,
                SessionId = request.SessionId,
                DataBaseName = request.DatabaseName,
                CompanyImage = request.CompanyImage
            }
        );
    }

    /// <summary>
    /// Returns only the Data of the survey query, so a null Data leads to the -3 state.
    /// </summary>
    private async Task<SurveyModifyDto?> GetSurveyAsync(int id, string databaseName, CancellationToken ct) =>
        (await mediator.Send(new GetAllSurveyDataQuery { Id = id, DataBaseName = databaseName }, ct)).Data;

    private async Task<OrderingInvoiceDto?> GetInvoiceAsync(
        long? factorCode, short fiscalYear, string dataBasename, CancellationToken ct)
    {
        // No invoice query is sent without a factor code; the fiscal year is used only together
        // with it.
        if (factorCode is null) return null;
        return (await mediator.Send(new GetOrderingInvoiceByDatabaseQuery
        {
            Serial = factorCode.Value,
            FiscalYear = fiscalYear,
            DatabaseName = dataBasename,
        }, ct)).Data;
    }

    private async Task<SmsTemplateDto?> GetTemplateAsync(long? code, string database, CancellationToken ct) =>
        (code is null)
            ? null
            : (await mediator.Send(new GetSmsTemplateQuery { Code = code.Value, Database = database }, ct)).Data;

    /// <summary>
    /// Materialises the questions returned for this survey and database into a list, which is
    /// stored on the session model.
    /// </summary>
    private async Task<List<QuestionDto>> GetSurveyQuestionsAsync(int id, string databaseName, CancellationToken ct) =>
        (await mediator.Send(new GetSurveyQuestionsByDatabaseQuery { SurveyId = id, DatabaseName = databaseName }, ct)).Data.ToList();

    /// <summary>
    /// The result is this query's response as it comes back, so its Data is true when the
    /// repository reports that the customer has already taken part.
    /// </summary>
    private async Task<BaseCommandResponse<bool>> CheckAllowAsync(
        int id, long customerCode, string dataBaseName, CancellationToken ct) =>
        await mediator.Send(new GetUserParticipationStatusByDatabaseQuery()
        {
            CustomerCode = customerCode,
            SurveyId = id,
            DatabaseName = dataBaseName
        }, ct);
}
