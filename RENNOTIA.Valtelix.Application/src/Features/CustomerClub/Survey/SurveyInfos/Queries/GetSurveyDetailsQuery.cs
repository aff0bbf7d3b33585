/*
 * Returns the full editable data of one survey by Id from the current unit of work, wrapped in a
 * success response. It makes the same repository call as GetAllSurveyDataByDatabaseQuery but never
 * switches to a named database.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{
    public class GetSurveyDetailsQuery : IRequest<BaseCommandResponse<SurveyModifyDto>>
    {

        public int Id { get; set; }

    }


    internal sealed class GetSurveyDetailsHandler : IRequestHandler<GetSurveyDetailsQuery, BaseCommandResponse<SurveyModifyDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetSurveyDetailsHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext;

        }
        public async Task<BaseCommandResponse<SurveyModifyDto>> Handle(GetSurveyDetailsQuery request, CancellationToken cancellationToken)
        {

            // A missing survey is not turned into a failure here; whatever GetAllSurveyData
            // returns is wrapped as a success.
            return BaseCommandResponse<SurveyModifyDto>.Success(await  _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetAllSurveyData(request.Id));


        }
    }

   

}
