using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using Mapster;
using Utils;



namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;


#region Command
/// <summary>
/// Creates a survey with its questions and settings and returns the id from the insert.
/// </summary>
public class CreateSurveyInfoCommand : IRequest<BaseCommandResponse<int>>
{
    public SurveyInfoDto Data { get; set; }

}
#endregion
