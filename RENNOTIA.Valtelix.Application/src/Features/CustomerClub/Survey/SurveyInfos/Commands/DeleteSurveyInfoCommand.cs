/*
 * Request to delete one survey, identified by Id, whose handler answers with a boolean command
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
public class DeleteSurveyInfoCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Id { get; set; }
}
