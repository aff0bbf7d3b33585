/*
 * Declares a poll answer contract: insert takes the entity, while the sent-state update and the
 * read are keyed by user name.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common;

#pragma warning disable CS1591
public interface IPollAnswerRepository
{
    Task InsertAsync(PollAnswer entity);
    Task UpdateSentStateAsync(byte pollHeaderCode, string userName);
    Task<PollAnswerDto> GetAsync(string userName);
}
