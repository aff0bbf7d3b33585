/*
 * Returns the questions of one survey as a paged list. The handler hands the survey Id, plus the
 * Filter, Sort and PageNo inherited from FilterModel, to GetAllQuestionBySurveyId on the current
 * unit of work and wraps the result in a success response. Filtering, sorting and paging are left
 * to the repository.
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
    public class GetQuestionsBySurveyInfoIdQuery: FilterModel, IRequest<BaseCommandResponse<ResultSet<QuestionDto>>>
    {
        public int Id { get; set; }
    }

    internal sealed class GetQuestionsBySurveyInfoIdQueryHandler : IRequestHandler<GetQuestionsBySurveyInfoIdQuery, BaseCommandResponse<ResultSet<QuestionDto>>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetQuestionsBySurveyInfoIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

        }

        public async Task<BaseCommandResponse<ResultSet<QuestionDto>>> Handle(GetQuestionsBySurveyInfoIdQuery request, CancellationToken cancellationToken)
        {

            // No check is made on Id here, so a zero or unknown id is passed through as is.
            return BaseCommandResponse<ResultSet<QuestionDto>>.Success(

                await _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetAllQuestionBySurveyId(request.Id, request.Filter, request.Sort, request.PageNo)
                );

        }

    }
}
