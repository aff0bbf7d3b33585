/*
 * Query for all questions of a poll, chosen by a byte header code from 0 to 255.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;

public class GetAllPollQuestionQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public byte HeaderCode { get; set; }
}
