/*
 * Reads survey response details that match a caller-supplied filter. A predicate over
 * SurveyResponseDetailDto is adapted with Mapster to the SurveyResponseDetail entity and sent with
 * the alias map to the repository's GetAsync. The entities found are mapped back to DTOs for the
 * caller.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponseDetail.Queries
{

    public class GetSurveyResponseDetailQuery : IRequest<BaseCommandResponse<IEnumerable<SurveyResponseDetailDto>>>
    {
        /// <summary>
        /// Expressed over the DTO type; the handler converts it to the entity type before querying.
        /// </summary>
        public Expression<Func<SurveyResponseDetailDto, bool>> predicate { get; set; }
        /// <summary>
        /// Forwarded to GetAsync as is.
        /// </summary>
        public Dictionary<string, string> aliasMap { get; set; }

    }

    internal sealed class GetSurveyResponseDetailQueryHandler : IRequestHandler<GetSurveyResponseDetailQuery, BaseCommandResponse<IEnumerable<SurveyResponseDetailDto>>>
    {


        private readonly IUnitOfWorkContext unitOfWorkContext;


        public GetSurveyResponseDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<SurveyResponseDetailDto>>> Handle(GetSurveyResponseDetailQuery request,
                                                                                                 CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var predicate = request.predicate.Adapt<Expression<Func<SurveyResponseDetail, bool>>>();
            var data = await unitOfWork.SurveyResponseDetailRepository.GetAsync(predicate,request.aliasMap);
            // Results go back as SurveyResponseDetailDto. An empty sequence still yields a success
            // response with the fixed message.
            return BaseCommandResponse<IEnumerable<SurveyResponseDetailDto>>.Success(data.Adapt<IEnumerable<SurveyResponseDetailDto>>(), "عملیات با موفقیت انجام شد");

        }
    }
}
