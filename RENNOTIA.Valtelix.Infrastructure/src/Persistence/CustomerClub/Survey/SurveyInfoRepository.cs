using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey
{
    /// <summary>
    /// Surveys in Club_SurveyInfo, with their questions in Club_SurveyQuestion and their message
    /// and notification settings in Club_SurveySetting. Results are read from Club_SurveyResponse
    /// and Club_SurveyResponseDetail; the questions and their options from Club_Question and
    /// Club_QuestionOptions.
    /// </summary>
    public class SurveyInfoRepository : GenericRepository, ISurveyInfoRepository
    {
        public SurveyInfoRepository(IConnectionContext connectionContext) : base(connectionContext)
        {
        }

        #region Commands

        /// <summary>
        /// Inserts the survey, then its questions and its setting under the new Id, which is
        /// written back to entity.Id and returned.
        /// </summary>
        public async Task<int> InsertAsync(SurveyInfo entity)
        {
            var sqlCommand = @"INSERT INTO Club_SurveyInfo
           (SurveyName
           ,StartDate
           ,EndDate
           ,IsActive
           ,Description)
     VALUES
           (@SurveyName
           ,@StartDate
           ,@EndDate
           ,@IsActive
           ,@Description);
SELECT CAST(SCOPE_IDENTITY() as int)";

            entity.Id = await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new
            {
                entity.SurveyName,
                entity.StartDate,
                entity.EndDate,
                entity.IsActive,
                entity.Description
            });

            await InsertChildrenAsync(entity);

            return entity.Id;
        }

        /// <summary>
        /// The questions and the setting are replaced by the entity's. False means no survey had
        /// that Id.
        /// </summary>
        public async Task<bool> UpdateAsync(SurveyInfo entity)
        {
            var sqlCommand = @"UPDATE Club_SurveyInfo
   SET SurveyName = @SurveyName
      ,StartDate = @StartDate
      ,EndDate = @EndDate
      ,IsActive = @IsActive
      ,Description = @Description
 WHERE Id = @Id";

            var affected = await _connectionContext.ExecuteAsync(sqlCommand, new
            {
                entity.Id,
                entity.SurveyName,
                entity.StartDate,
                entity.EndDate,
                entity.IsActive,
                entity.Description
            });

            await DeleteChildrenAsync(entity.Id);
            await InsertChildrenAsync(entity);

            return affected > 0;
        }

        /// <summary>
        /// The questions and the setting go first, so none is left pointing at a deleted survey.
        /// </summary>
        public async Task<bool> DeleteByIdentityAsync(int identity)
        {
            await DeleteChildrenAsync(identity);

            return await _connectionContext.ExecuteAsync("DELETE FROM Club_SurveyInfo WHERE Id = @Id", new { Id = identity }) > 0;
        }

        #endregion

        #region Queries

        /// <summary>
        /// Surveys only, without questions or setting. The predicate's columns carry the alias
        /// aliasMap gives SurveyInfo, or the type name when none is given, so the table takes that
        /// alias.
        /// </summary>
        public async Task<IEnumerable<SurveyInfo>> GetAsync(Expression<Func<SurveyInfo, bool>> predicate, Dictionary<string, string>? aliasMap = null)
        {
            var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
            var alias = aliasMap != null && aliasMap.TryGetValue(nameof(SurveyInfo), out var mapped) ? mapped : nameof(SurveyInfo);

            var sqlCommand = $@"SELECT 
    {alias}.Id,
    {alias}.SurveyName,
    {alias}.StartDate,
    {alias}.EndDate,
    {alias}.IsActive,
    {alias}.Description
FROM Club_SurveyInfo {alias}
{whereClause}
ORDER BY {alias}.Id";

            return await _connectionContext.QueryAsync<SurveyInfo>(sqlCommand, parameters);
        }

        /// <summary>
        /// Surveys whose period overlaps the given local dates, active or not as asked; the local
        /// dates are filled from the stored ones.
        /// </summary>
        public async Task<ResultSet<SurveyInfoDto>> GetDataAsync(GetFilteredSurveyQueryDto data)
        {
            var fromDate = data.StartDateLocal.IsNotEmpty() ? data.StartDateLocal.GetSystemDate() : null;
            var toDate = data.EndDateLocal.IsNotEmpty() ? data.EndDateLocal.GetSystemDate() : null;

            var sqlCommand = $@"SELECT 
    Id,
    SurveyName,
    StartDate,
    EndDate,
    IsActive,
    Description
FROM Club_SurveyInfo
WHERE 1=1
    {(fromDate.HasValue ? "AND EndDate >= @FromDate" : "")}
    {(toDate.HasValue ? "AND StartDate <= @ToDate" : "")}
    {(data.IsActive.HasValue ? "AND IsActive = @IsActive" : "")}";

            var result = await GetAllAsync<SurveyInfoDto>(sqlCommand, data.Filter, data.PageNo, data.Sort ?? "Id DESC",
                param: new { FromDate = fromDate, ToDate = toDate, data.IsActive });

            foreach (var item in result.Result)
            {
                item.StartDateLocal = item.StartDate.GetSystemDate();
                item.EndDateLocal = item.EndDate.GetSystemDate();
            }

            return result;
        }

        /// <summary>
        /// Everything the survey editor shows for one survey: the survey, its setting with the
        /// message template texts, and its questions with their options. Null when no survey has
        /// that Id.
        /// </summary>
        public async Task<SurveyModifyDto> GetAllSurveyData(int id)
        {
            var sqlCommand = @"SELECT Id, SurveyName, StartDate, EndDate, IsActive, Description
FROM Club_SurveyInfo 
WHERE Id = @Id;

SELECT 
    St.Id,
    St.SurveyInfoId,
    St.HasWelcomeMessage,
    St.HasGoodbyeMessage,
    St.TemplateCode,
    TemplateText = T1.Message,
    St.WelcomeTemplateCode,
    WelcomeTemplateText = T2.Message,
    St.GoodbyeTemplateCode,
    GoodbyeTemplateText = T3.Message,
    St.NotificationTypeId,
    St.TriggerId,
    St.PeriodId,
    St.ReceiverTypeId,
    St.NotificationDelay,
    St.UserTaskCode
FROM Club_SurveySetting St
LEFT JOIN GN_SmsDefaults T1 ON T1.Code = St.TemplateCode
LEFT JOIN GN_SmsDefaults T2 ON T2.Code = St.WelcomeTemplateCode
LEFT JOIN GN_SmsDefaults T3 ON T3.Code = St.GoodbyeTemplateCode
WHERE St.SurveyInfoId = @Id;";

            await using var multi = await _connectionContext.QueryMultipleDataAsync(sqlCommand, new { Id = id });

            var survey = await multi.ReadSingleOrDefaultAsync<SurveyInfoDto>();
            if (survey == null)
                return null;

            var setting = await multi.ReadFirstOrDefaultAsync<SurveySettingDto>();

            survey.StartDateLocal = survey.StartDate.GetSystemDate();
            survey.EndDateLocal = survey.EndDate.GetSystemDate();
            survey.Settings = setting ?? new SurveySettingDto { SurveyInfoId = id };

            var questions = await GetQuestions(id);
            survey.Questions = questions.Select(x => new SurveyQuestionDto { SurveyInfoId = id, QuestionId = x.Id, Questions = x }).ToList();

            return new SurveyModifyDto
            {
                Survey = survey,
                SurveySetting = survey.Settings,
                SelectedSurveyQuestion = questions
            };
        }

        public async Task<ResultSet<QuestionDto>> GetAllQuestionBySurveyId(int id, string filter = null, string sort = null, int pageNo = -1)
        {
            var sqlCommand = GetQuestionSql() + @"
    AND Q.Id IN (SELECT QuestionId FROM Club_SurveyQuestion WHERE SurveyInfoId = @SurveyInfoId)";

            return await GetAllAsync<QuestionDto>($"SELECT * FROM ({sqlCommand}) T", filter, pageNo, sort ?? "Id", param: new { SurveyInfoId = id });
        }

        /// <summary>
        /// For an option question, the share (percent) of the answers each option got; for a
        /// rating question, the share of each rating value. Only responses of the survey, when
        /// given, and of the date range count.
        /// </summary>
        public async Task<SurveyResponseModelDto> GetSurveyResult(int? surveyInfoId, int questionId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            var question = (await GetQuestionsByIdsAsync(new List<int> { questionId })).FirstOrDefault();

            var result = new SurveyResponseModelDto
            {
                SurveyInfoId = surveyInfoId ?? 0,
                QuestionId = questionId,
                QuestionText = question?.QuestionText,
                Rating = question?.Rating ?? default
            };

            var rows = await GetUsageAsync(surveyInfoId, questionId, fromDate, toDate, "", new { });

            result.OptionText = rows.Select(x => x.ResponseValue).ToList();
            result.OptionPercent = rows.Select(x => x.CalPercent).ToList();

            return result;
        }

        /// <summary>
        /// Surveys as code and name, for pick lists.
        /// </summary>
        public async Task<ResultSet<SurveyItemsDto>> GetItemsAsync(string search = null, string selectedCode = null, int? pageNo = null)
        {
            var sort = GetSortCombo(selectedCode, "Name", "Code");
            var filter = GetFilterCombo(search);

            const string sqlCommand = "SELECT Code = Id, Name = SurveyName FROM Club_SurveyInfo";

            return await GetAllAsync<SurveyItemsDto>(sqlCommand, filter, pageNo ?? 1, sort);
        }

        /// <summary>
        /// The questions that got answers whose answering started within the dates, each with the
        /// survey and the start of its latest answer.
        /// </summary>
        public async Task<ResultSet<QuestionDto>> GetAnsweredSurveyQuestions(DateTime? startDate, DateTime? endDate, string filter = null,
            string sort = null, int pageNo = -1)
        {
            var sqlCommand = $@"SELECT * FROM (
    SELECT 
        Q.Id,
        R.SurveyInfoId,
        Q.QuestionTitle,
        Q.QuestionText,
        Q.IsMultiSelect,
        Q.Rating,
        Q.IsRequired,
        Q.AnswerMaxLength,
        Q.AnswerMinLength,
        AnswerDateStart = MAX(R.AnswerDateStart)
    FROM Club_SurveyResponseDetail D
    INNER JOIN Club_SurveyResponse R ON R.Id = D.ServeyResponseId
    INNER JOIN Club_Question Q ON Q.Id = D.QuestionId
    WHERE 1=1
        {(startDate.HasValue ? "AND R.AnswerDateStart >= @StartDate" : "")}
        {(endDate.HasValue ? "AND R.AnswerDateStart <= @EndDate" : "")}
    GROUP BY Q.Id, R.SurveyInfoId, Q.QuestionTitle, Q.QuestionText, Q.IsMultiSelect, Q.Rating, Q.IsRequired, Q.AnswerMaxLength, Q.AnswerMinLength
    ) T";

            var result = await GetAllAsync<QuestionDto>(sqlCommand, filter, pageNo, sort ?? "AnswerDateStart DESC",
                param: new { StartDate = startDate, EndDate = endDate });

            foreach (var item in result.Result)
            {
                item.AnswerDateStartLocal = item.AnswerDateStart.GetSystemDate();
            }

            return result;
        }

        /// <summary>
        /// The answers of the question grouped by value, counting only orders of the given sale type
        /// (the Res_Ordering row of the response's invoice) when one is given.
        /// </summary>
        public async Task<List<PublicSurveyResult>> GetUsageSaleModelInSurveyResult(int? surveyInfoId, int questionId, DateTime? fromDate = null,
            DateTime? toDate = null, OrderingType? saleModelCode = null)
        {
            var condition = saleModelCode.HasValue
                ? "AND EXISTS (SELECT 1 FROM Res_Ordering Res WHERE Res.InvoiceSerial = R.SerialFactor AND Res.InvoiceFiscalYear = R.FiscalYear AND Res.Type = @SaleModelCode)"
                : "";

            return await GetUsageAsync(surveyInfoId, questionId, fromDate, toDate, condition, new { SaleModelCode = (int?)saleModelCode });
        }

        /// <summary>
        /// The answers of the question grouped by value, counting only customers whose open club
        /// group membership is the given group when one is given.
        /// </summary>
        public async Task<List<PublicSurveyResult>> GetUsageGroupInSurveyResult(int? surveyInfoId, int questionId, DateTime? fromDate = null,
            DateTime? toDate = null, int? groupId = null)
        {
            var condition = groupId.HasValue
                ? "AND EXISTS (SELECT 1 FROM Club_CustomerGroupHistory Cgh WHERE Cgh.UserCode = R.Code_Tarafh AND Cgh.EndDate IS NULL AND Cgh.ClubGroupId = @GroupId)"
                : "";

            return await GetUsageAsync(surveyInfoId, questionId, fromDate, toDate, condition, new { GroupId = groupId });
        }

        /// <summary>
        /// The answers given to the survey's questions in the date range; with
        /// FetchDescriptiveOnly, only written answers.
        /// </summary>
        public async Task<List<SurveyResponseDetailDto>> GetSurveyQuestionResultDetails(GetFilteredSurveyResponsesDetails data)
        {
            var sqlCommand = $@"SELECT 
    D.Id,
    R.SurveyInfoId,
    D.QuestionId,
    SurveyResponseId = D.ServeyResponseId,
    D.QuestionOptionsId,
    D.RatingValue,
    D.ResponseText
FROM Club_SurveyResponseDetail D
INNER JOIN Club_SurveyResponse R ON R.Id = D.ServeyResponseId
WHERE 1=1
    {(data.SurveyInfoId.HasValue ? "AND R.SurveyInfoId = @SurveyInfoId" : "")}
    {(data.FetchDescriptiveOnly ? "AND ISNULL(D.ResponseText,'') <> ''" : "")}
    {(data.FromDate.HasValue ? "AND R.AnswerDateStart >= @FromDate" : "")}
    {(data.ToDate.HasValue ? "AND R.AnswerDateStart <= @ToDate" : "")}";

            var result = await GetAllAsync<SurveyResponseDetailDto>(sqlCommand, data.Filter, data.PageNo, data.Sort ?? "Id DESC",
                param: new { data.SurveyInfoId, data.FromDate, data.ToDate });

            return result.Result.ToList();
        }

        public async Task<bool> IsSurveyExistByQuestionIds(List<int> ids)
        {
            const string sqlCommand = "SELECT COUNT(*) FROM Club_SurveyQuestion WHERE QuestionId IN @Ids";

            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new { Ids = ids }) > 0;
        }

        /// <summary>
        /// The listed questions that some survey uses, each with that survey's Id.
        /// </summary>
        public async Task<List<QuestionDto>> CheckSurveyExistByQuestionIds(List<int> ids)
        {
            var sqlCommand = @"SELECT 
    Q.Id,
    Sq.SurveyInfoId,
    Q.QuestionTitle,
    Q.QuestionText
FROM Club_SurveyQuestion Sq
INNER JOIN Club_Question Q ON Q.Id = Sq.QuestionId
WHERE Sq.QuestionId IN @Ids";

            return (await _connectionContext.QueryAsync<QuestionDto>(sqlCommand, new { Ids = ids })).ToList();
        }

        public async Task<bool> IsSurveyExistInResult(List<int> surveyInfoIds)
        {
            const string sqlCommand = "SELECT COUNT(*) FROM Club_SurveyResponse WHERE SurveyInfoId IN @Ids";

            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new { Ids = surveyInfoIds }) > 0;
        }

        /// <summary>
        /// The listed surveys that already have responses.
        /// </summary>
        public async Task<List<SurveyInfoDto>> CheckSurveyExistInResult(List<int> surveyInfoIds)
        {
            const string sqlCommand = @"SELECT Id, SurveyName, StartDate, EndDate, IsActive, Description
FROM Club_SurveyInfo
WHERE Id IN @Ids
    AND Id IN (SELECT SurveyInfoId FROM Club_SurveyResponse)";

            return (await _connectionContext.QueryAsync<SurveyInfoDto>(sqlCommand, new { Ids = surveyInfoIds })).ToList();
        }

        /// <summary>
        /// The active survey whose period holds the date, the latest one when several do.
        /// </summary>
        public async Task<int?> GetActiveSurveyIdAsync(DateTime date)
        {
            const string sqlCommand = @"SELECT TOP 1 Id
FROM Club_SurveyInfo
WHERE IsActive = 1
    AND StartDate <= @Date
    AND EndDate >= @Date
ORDER BY StartDate DESC, Id DESC";

            return await _connectionContext.QueryFirstOrDefaultAsync<int?>(sqlCommand, new { Date = date });
        }

        /// <summary>
        /// The survey's questions with their options.
        /// </summary>
        public async Task<List<QuestionDto>> GetQuestions(int surveyId)
        {
            var ids = (await _connectionContext.QueryAsync<int>("SELECT QuestionId FROM Club_SurveyQuestion WHERE SurveyInfoId = @Id ORDER BY Id", new { Id = surveyId })).ToList();

            var questions = await GetQuestionsByIdsAsync(ids);
            foreach (var question in questions)
            {
                question.SurveyInfoId = surveyId;
            }

            // Questions keep the order they were added to the survey in.
            return questions.OrderBy(x => ids.IndexOf(x.Id)).ToList();
        }

        #endregion

        #region Privates

        private async Task InsertChildrenAsync(SurveyInfo entity)
        {
            foreach (var question in entity.Questions ?? [])
            {
                question.SurveyInfoId = entity.Id;
                await _connectionContext.ExecuteAsync("INSERT INTO Club_SurveyQuestion (SurveyInfoId, QuestionId) VALUES (@SurveyInfoId, @QuestionId)",
                    new { question.SurveyInfoId, question.QuestionId });
            }

            if (entity.Setting != null)
            {
                entity.Setting.SurveyInfoId = entity.Id;
                var sqlCommand = @"INSERT INTO Club_SurveySetting
           (SurveyInfoId
           ,HasWelcomeMessage
           ,HasGoodbyeMessage
           ,TemplateCode
           ,WelcomeTemplateCode
           ,GoodbyeTemplateCode
           ,NotificationTypeId
           ,TriggerId
           ,PeriodId
           ,ReceiverTypeId
           ,NotificationDelay
           ,UserTaskCode)
     VALUES
           (@SurveyInfoId
           ,@HasWelcomeMessage
           ,@HasGoodbyeMessage
           ,@TemplateCode
           ,@WelcomeTemplateCode
           ,@GoodbyeTemplateCode
           ,@NotificationTypeId
           ,@TriggerId
           ,@PeriodId
           ,@ReceiverTypeId
           ,@NotificationDelay
           ,@UserTaskCode)";

                await _connectionContext.ExecuteAsync(sqlCommand, entity.Setting);
            }
        }

        private async Task DeleteChildrenAsync(int surveyInfoId)
        {
            await _connectionContext.ExecuteAsync("DELETE FROM Club_SurveyQuestion WHERE SurveyInfoId = @Id", new { Id = surveyInfoId });
            await _connectionContext.ExecuteAsync("DELETE FROM Club_SurveySetting WHERE SurveyInfoId = @Id", new { Id = surveyInfoId });
        }

        /// <summary>
        /// The answers of one question grouped by their value: the option text for option
        /// answers, the rating for ratings, otherwise the written text; with each value's count and
        /// its share of all the counted answers.
        /// </summary>
        private async Task<List<PublicSurveyResult>> GetUsageAsync(int? surveyInfoId, int questionId, DateTime? fromDate, DateTime? toDate,
            string condition, object extra)
        {
            var sqlCommand = $@"SELECT 
    ResponseValue,
    CountResponse,
    CalPercent = CAST(CountResponse * 100.0 / NULLIF(SUM(CountResponse) OVER(), 0) AS decimal(18,2))
FROM (
    SELECT 
        ResponseValue = COALESCE(O.Text, CAST(D.RatingValue AS nvarchar(10)), D.ResponseText),
        CountResponse = CAST(COUNT(*) AS decimal(18,2))
    FROM Club_SurveyResponseDetail D
    INNER JOIN Club_SurveyResponse R ON R.Id = D.ServeyResponseId
    LEFT JOIN Club_QuestionOptions O ON O.Id = D.QuestionOptionsId
    WHERE D.QuestionId = @QuestionId
        {(surveyInfoId.HasValue ? "AND R.SurveyInfoId = @SurveyInfoId" : "")}
        {(fromDate.HasValue ? "AND R.AnswerDateStart >= @FromDate" : "")}
        {(toDate.HasValue ? "AND R.AnswerDateStart <= @ToDate" : "")}
        {condition}
    GROUP BY COALESCE(O.Text, CAST(D.RatingValue AS nvarchar(10)), D.ResponseText)
    ) T
ORDER BY ResponseValue";

            var parameters = new DynamicParameters(extra);
            parameters.Add("QuestionId", questionId);
            parameters.Add("SurveyInfoId", surveyInfoId);
            parameters.Add("FromDate", fromDate);
            parameters.Add("ToDate", toDate);

            return (await _connectionContext.QueryAsync<PublicSurveyResult>(sqlCommand, parameters)).ToList();
        }

        /// <summary>
        /// The questions with their options, as the question list reads them.
        /// </summary>
        private async Task<List<QuestionDto>> GetQuestionsByIdsAsync(List<int> ids)
        {
            if (ids == null || !ids.Any())
                return new List<QuestionDto>();

            var sqlCommand = GetQuestionSql() + @"
    AND Q.Id IN @Ids;

SELECT * 
FROM Club_QuestionOptions 
WHERE QuestionId IN @Ids;";

            await using var multi = await _connectionContext.QueryMultipleDataAsync(sqlCommand, new { Ids = ids });

            var questions = (await multi.ReadAsync<QuestionDto>()).ToList();
            var options = (await multi.ReadAsync<QuestionOptionDto>()).ToList();

            foreach (var question in questions)
            {
                question.Options.AddRange(options.Where(o => o.QuestionId == question.Id).OrderBy(o => o.OrderNo));
            }

            return questions;
        }

        private static string GetQuestionSql() => @"SELECT 
    Q.Id,
    Q.QuestionTitle,
    Q.QuestionText,
    Q.IsMultiSelect,
    Q.Rating,
    RatingTypeName = 
        CASE Q.Rating
            WHEN 1 THEN N'پنج ستاره'
            WHEN 2 THEN N'پنج قلب'
            WHEN 3 THEN N'ایموجی'
            WHEN 4 THEN N'اعداد یک تا پنج'
            WHEN 5 THEN N'اعداد یک تا ده'
            WHEN 6 THEN N'گزینه دار'
            WHEN 7 THEN N'تشریحی'
            ELSE N'نامشخص'
        END,
    Q.IsRequired,
    Q.AnswerMaxLength,
    Q.AnswerMinLength
FROM Club_Question Q
WHERE 1=1";

        #endregion
    }
}
