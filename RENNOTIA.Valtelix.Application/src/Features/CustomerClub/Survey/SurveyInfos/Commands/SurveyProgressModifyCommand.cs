/*
 * Defines a MediatR request with a step number and two survey DTOs, whose answer is a
 * SurveyModifyDto wrapped in BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands
{

    public class SurveyProgressModifyCommand : IRequest<BaseCommandResponse<SurveyModifyDto>>
    {
        public SurveyModifyDto Model { get; set; }
        public SurveyModifyDto Data { get; set; }
        public short CurrentStep { get; set; }

    }
}
