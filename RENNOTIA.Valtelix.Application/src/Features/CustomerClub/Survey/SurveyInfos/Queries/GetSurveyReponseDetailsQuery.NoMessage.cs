/*
 * Returns survey response details for a filter object and wraps them in a ResultSet. The filter
 * goes to GetSurveyQuestionResultDetails as is, and the handler only builds the ResultSet and the
 * success response around the list that comes back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyReponseDetailsQuery : IRequest<BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>>
{
    public GetFilteredSurveyResponsesDetails data { get; set; }
}

#region Handler
internal sealed class GetSurveyReponseDetailsHandler : IRequestHandler<GetSurveyReponseDetailsQuery, BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;



    public GetSurveyReponseDetailsHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }

    public async Task<BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>> Handle(GetSurveyReponseDetailsQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.SurveyInfoRepository.GetSurveyQuestionResultDetails(request.data);
        // RecordCount is the number of rows in this returned list, not a separate total. For
        // example, 25 returned details give a RecordCount of 25, and an empty list gives 0.
        var _data = new ResultSet<SurveyResponseDetailDto>
        {
            Result = result,
            RecordCount = result.Count
        };
        return BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>.Success(_data);


    }

   

   
}


#endregion
