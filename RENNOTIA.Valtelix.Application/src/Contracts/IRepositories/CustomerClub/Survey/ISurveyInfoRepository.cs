/*
 * Declares the survey info repository. It combines the generic CRUD, insert-with-key, read, update
 * and delete-by-id contracts over SurveyInfo with an int key. On top of these it adds paged survey
 * and question lists, result breakdowns for one question, existence checks against question ids
 * and results, and a lookup of a survey id by date.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;

#pragma warning disable CS1591
public interface ISurveyInfoRepository :
    ICrudByIdentityRepository<SurveyInfo, int>,
    IInsertRepositoryWithKey<SurveyInfo, int>,
    IReadRepository<SurveyInfo>,
    IUpdateRepository<SurveyInfo>,
    IDeleteByIdentityRepository<int>
{
    Task<ResultSet<SurveyInfoDto>> GetDataAsync(GetFilteredSurveyQueryDto data);

    Task<SurveyModifyDto> GetAllSurveyData(int id);

    /// <summary>
    /// pageNo defaults to -1 here and in GetAnsweredSurveyQuestions, while GetItemsAsync takes a
    /// nullable page defaulting to null.
    /// </summary>
    Task<ResultSet<QuestionDto>> GetAllQuestionBySurveyId(int id, string filter = null, string sort = null,
        int pageNo = -1);

    /// <summary>
    /// surveyInfoId is nullable but questionId is required; both usage breakdowns below share this
    /// shape, each adding one optional filter.
    /// </summary>
    Task<SurveyResponseModelDto> GetSurveyResult(int? surveyInfoId, int questionId, DateTime? fromDate = null,
        DateTime? toDate = null);

    Task<ResultSet<SurveyItemsDto>> GetItemsAsync(string search = null, string selectedCode = null,
        int? pageNo = null);

    Task<ResultSet<QuestionDto>> GetAnsweredSurveyQuestions(DateTime? startDate, DateTime? endDate,string filter = null,
        string sort = null, int pageNo = -1);

    Task<List<PublicSurveyResult>> GetUsageSaleModelInSurveyResult(int? surveyInfoId, int questionId,
        DateTime? fromDate = null, DateTime? toDate = null, RENNOTIA.Valtelix.Application.Enums.Restaurant.OrderingType? saleModelCode = null);

    Task<List<SurveyResponseDetailDto>> GetSurveyQuestionResultDetails(GetFilteredSurveyResponsesDetails data);

    Task<List<PublicSurveyResult>> GetUsageGroupInSurveyResult(int? surveyInfoId, int questionId,
        DateTime? fromDate = null, DateTime? toDate = null, int? groupId = null);

    /// <summary>
    /// The Is forms return one bool, while the Check forms take the same id list and return the
    /// matching DTOs.
    /// </summary>
    Task<bool> IsSurveyExistByQuestionIds(List<int> ids);
    Task<List<QuestionDto>> CheckSurveyExistByQuestionIds(List<int> ids);
    Task<bool> IsSurveyExistInResult(List<int> surveyInfoIds);
    Task<List<SurveyInfoDto>> CheckSurveyExistInResult(List<int> surveyInfoIds);

    Task<int?> GetActiveSurveyIdAsync(DateTime date);

    Task<List<QuestionDto>> GetQuestions(int surveyId);
}
