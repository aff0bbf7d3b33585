/*
 * Returns the full editable data of one survey, looked up by Id, wrapped in a success response.
 * The handler chooses where to read from: when DatabaseName is null or empty it uses the context's
 * current unit of work, and otherwise it asks the context to create one for that name, passing the
 * flag true, and reads the survey from there.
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
    public class GetAllSurveyDataByDatabaseQuery : IRequest<BaseCommandResponse<SurveyModifyDto>>
    {

        public int Id { get; set; }
        public String DatabaseName { get; set; }
    }


    internal sealed class GetAllSurveyDataByDatabaseQueryHandler : IRequestHandler<GetAllSurveyDataByDatabaseQuery, BaseCommandResponse<SurveyModifyDto>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllSurveyDataByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

        }

        public async Task<BaseCommandResponse<SurveyModifyDto>> Handle(GetAllSurveyDataByDatabaseQuery request, CancellationToken cancellationToken)
        {
           
            // Only the repository's result is wrapped. Any exception from creating the unit of
            // work or from the lookup propagates out of Handle rather than becoming a failure
            // response.
            return BaseCommandResponse<SurveyModifyDto>.Success(

                await (string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true))
                           .SurveyInfoRepository.GetAllSurveyData(request.Id)
                           );

        }

    }
}
