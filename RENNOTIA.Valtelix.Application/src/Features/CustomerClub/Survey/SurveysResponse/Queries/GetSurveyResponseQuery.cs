/*
 * Reads survey responses that match a caller-supplied filter. The handler adapts the DTO predicate
 * with Mapster to the SurveyResponse entity type and passes it, with the alias map, to the
 * repository's GetAsync. The returned entities are mapped back to DTOs.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponse.Queries
{

    public class GetSurveyResponseQuery : IRequest<BaseCommandResponse<IEnumerable<SurveyResponseDto>>>
    {
        public Expression<Func<SurveyResponseDto, bool>> predicate { get; set; }
        /// <summary>
        /// Passed to GetAsync untouched alongside the predicate; this handler does not read it.
        /// </summary>
        public Dictionary<string, string> aliasMap { get; set; }

    }

    internal sealed class GetSurveyResponseQueryHandler : IRequestHandler<GetSurveyResponseQuery, BaseCommandResponse<IEnumerable<SurveyResponseDto>>>
    {


        private readonly IUnitOfWorkContext unitOfWorkContext;


        public GetSurveyResponseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<SurveyResponseDto>>> Handle(GetSurveyResponseQuery request,
                                                                                                 CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var predicate = request.predicate.Adapt<Expression<Func<SurveyResponse, bool>>>();
            var data = await unitOfWork.SurveyResponseRepository.GetAsync(predicate,request.aliasMap);
            // The entities are mapped back to SurveyResponseDto before they are returned. An empty
            // result is still returned as a success.
            return BaseCommandResponse<IEnumerable<SurveyResponseDto>>.Success(data.Adapt<IEnumerable<SurveyResponseDto>>(), "عملیات با موفقیت انجام شد");

        }
    }
}
