/*
 * Declares the survey question repository on top of the generic CRUD, insert, read, update and
 * delete-by-id contracts over Question with an int key, adding DTO reads and checks of options
 * against results.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;

#pragma warning disable CS1591
public interface IQuestionRepository :
    ICrudRepository<Question, int>,
    IInsertRepository<Question>,
    IReadRepository<Question>,
    IUpdateRepository<Question>,
    IDeleteByIdentityRepository<int>
{
    Task<ResultSet<QuestionDto>> GetDataAsync(GetAllQuestionsDataQuery data);
    Task<List<QuestionDto>> GetByIdsAsync(List<int> ids);
    Task<QuestionDto> GetByIdAsync(int id);
    Task<IEnumerable<QuestionDto>> GetAllAsync();
    /// <summary>
    /// Returns one bool, while CheckOptionExistInResult takes the same inputs and returns the
    /// option DTOs.
    /// </summary>
    Task<bool> IsOptionInResult(List<int> optionIds, int questionId);
    Task<List<QuestionOptionDto>> CheckOptionExistInResult(List<int> optionIds, int questionId);
}
