/*
 * Data-access contract for survey responses, keyed by int. It combines the inherited insert, read,
 * update and delete members with one check on whether a customer code took part in a survey.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey
{
    public interface ISurveyResponseRepository :
      IInsertRepositoryWithKey<SurveyResponse, int>,
      IReadRepository<SurveyResponse>,
      IUpdateRepository<SurveyResponse>,
      IDeleteByIdentityRepository<int>,
      ICrudByIdentityRepository<SurveyResponse, int>
    {
      Task<bool> HasUserParticipatedInSurvey(int surveyId, long customerCode);
    }
}
