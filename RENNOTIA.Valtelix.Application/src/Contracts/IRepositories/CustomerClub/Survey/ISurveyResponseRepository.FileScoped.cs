/*
 * Declares the survey response repository from the generic CRUD, insert-with-key, read, update and
 * delete-by-id contracts over SurveyResponse with an int key, plus one check by survey id and
 * customer code.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;

#pragma warning disable CS1591
public interface ISurveyResponseRepository :
    ICrudByIdentityRepository<SurveyResponse, int>,
    IInsertRepositoryWithKey<SurveyResponse, int>,
    IReadRepository<SurveyResponse>,
    IUpdateRepository<SurveyResponse>,
    IDeleteByIdentityRepository<int>
{
    Task<bool> HasUserParticipatedInSurvey(int surveyId,long customerCode);
}
