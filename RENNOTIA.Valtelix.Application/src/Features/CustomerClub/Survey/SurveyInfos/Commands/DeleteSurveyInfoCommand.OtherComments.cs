/*
 * Defines the MediatR request for deleting a survey info, which carries only its integer Id and is
 * answered with a BaseCommandResponse of bool.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Club;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Text.Json;



namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;


public class DeleteSurveyInfoCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Id { get; set; }
}
