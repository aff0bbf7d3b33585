/*
 * Request that carries a survey state model and a session id and expects an updated
 * UserSurveyModelDto wrapped in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;

public class UserSurveyProgressCommand : IRequest<BaseCommandResponse<UserSurveyModelDto>>
{
    public UserSurveyModelDto Data { get; set; }
    public string SessionId { get; set; }
}
