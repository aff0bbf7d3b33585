/*
 * Returns a filtered, paged list of surveys with their display dates filled in. Mapster copies the
 * request into a GetFilteredSurveyQueryDto, and the repository's GetDataAsync runs on that copy.
 * Its result is copied again into a ResultSet of SurveyInfoDto before the local dates are set on
 * each item.
 */
using AutoMapper;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{
    public class GetFilteredSurveyQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SurveyInfoDto>>>
    {
        public string? StartDateLocal { get; set; }
        public string? EndDateLocal { get; set; }
        public bool? IsActive { get; set; }
        public Byte? SaleType { get; set; }
    }

    internal sealed class GetFilteredSurveyQueryHandler : IRequestHandler<GetFilteredSurveyQuery, BaseCommandResponse<ResultSet<SurveyInfoDto>>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetFilteredSurveyQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

        }

        public async Task<BaseCommandResponse<ResultSet<SurveyInfoDto>>> Handle(GetFilteredSurveyQuery request, CancellationToken cancellationToken)
        {

            // Adapt copies properties by matching names, so a property added to the query only
            // reaches the repository if the DTO has one with the same name.
            var result = request.Adapt<GetFilteredSurveyQueryDto>();

            ResultSet<SurveyInfoDto> resultSet = (await _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetDataAsync(result)).Adapt<ResultSet<SurveyInfoDto>
                                       >();

            // Turns Result into a list so the loop below changes the very objects that are
            // returned. A deferred sequence could yield fresh items on the next enumeration, and
            // the changes would be lost.
            resultSet.Result = resultSet.Result.ToList();

            foreach(var item in resultSet.Result)
            {

                item.StartDateLocal = global::Utils.DateExtensions.GetSystemDate(item.StartDate);
                item.EndDateLocal = global::Utils.DateExtensions.GetSystemDate(item.EndDate);
            }

            return BaseCommandResponse<ResultSet<SurveyInfoDto>>.Success(
               resultSet
                );
        }

    }
}
