/*
 * Returns a paged list of answered survey questions between two dates. The handler converts the
 * caller's StartDateLocal and EndDateLocal strings with DateExtensions.GetSystemDate. It passes
 * them to the repository along with the Filter, Sort and PageNo inherited from FilterModel, then
 * wraps the result in a success response.
 */
using MediatR;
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
    public class GetAnswerSurveyListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<QuestionDto>>>
    {
        public string? StartDateLocal { get; set; }
        public string? EndDateLocal { get; set; }
    }

    internal sealed class GetAnswerSurveyListQueryHandler : IRequestHandler<GetAnswerSurveyListQuery, BaseCommandResponse<ResultSet<QuestionDto>>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAnswerSurveyListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

        }

        public async Task<BaseCommandResponse<ResultSet<QuestionDto>>> Handle(GetAnswerSurveyListQuery request, CancellationToken cancellationToken)
        {

            // Both date strings are nullable, and nothing here checks them, so what reaches the
            // repository depends on how GetSystemDate treats a null or empty value.
            return BaseCommandResponse<ResultSet<QuestionDto>>.Success(

                await _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetAnsweredSurveyQuestions(global::Utils.DateExtensions.GetSystemDate(request.StartDateLocal),global::Utils.DateExtensions.GetSystemDate(request.EndDateLocal), request.Filter, request.Sort, request.PageNo)
                );

        }

    }
}
