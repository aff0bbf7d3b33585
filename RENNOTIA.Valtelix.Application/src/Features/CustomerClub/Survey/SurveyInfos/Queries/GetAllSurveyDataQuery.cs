/*
 * Answers a MediatR request for one survey's full data. The handler picks a unit of work based on
 * the request's database name, asks that unit of work's survey info repository for the data of the
 * given id, and wraps the result in a success response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{
    /// <summary>
    /// Loads full survey data by id.
    /// </summary>
    public class GetAllSurveyDataQuery : IRequest<BaseCommandResponse<SurveyModifyDto>>
    {

        /// <summary>
        /// Survey id passed unchanged to GetAllSurveyData.
        /// </summary>
        public int Id { get; set; }
        public String? DataBaseName { get; set; }
    }


    internal sealed class GetAllSurveyDataQueryHandler : IRequestHandler<GetAllSurveyDataQuery, BaseCommandResponse<SurveyModifyDto>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllSurveyDataQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

        }

        /// <summary>
        /// A null or empty DataBaseName uses the current unit of work; any other reads that database.
        /// </summary>
        public async Task<BaseCommandResponse<SurveyModifyDto>> Handle(GetAllSurveyDataQuery request, CancellationToken cancellationToken)
        {

            // Only the repository call is awaited, and nothing here catches exceptions, so a
            // failure propagates to the caller instead of becoming a failure response.
            return BaseCommandResponse<SurveyModifyDto>.Success(
                await (string.IsNullOrEmpty(request.DataBaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DataBaseName, true)).SurveyInfoRepository.GetAllSurveyData(request.Id)
                );

        }

    }
}
