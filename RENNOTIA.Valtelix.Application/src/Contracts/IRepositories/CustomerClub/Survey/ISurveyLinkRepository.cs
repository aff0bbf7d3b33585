/*
 * Declares a survey link contract: one method takes a SurveyLinkStore, the other a string key;
 * both return a string.
 */
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyLink;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;

#pragma warning disable CS1591
public interface ISurveyLinkRepository
{
    Task<string> GetOrCreateLinkAsync(SurveyLinkStore surveyLink);
    Task<string> GetAsync(string key);
}
