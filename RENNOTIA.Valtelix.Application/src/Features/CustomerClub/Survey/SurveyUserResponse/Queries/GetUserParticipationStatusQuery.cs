/*
 * Answers whether a customer has already taken part in a survey, always using the current unit of
 * work; the handler passes the survey id and customer code to the repository and wraps its bool in
 * a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Queries;

public class GetUserParticipationStatusQuery : IRequest<BaseCommandResponse<bool>>
{
    public int SurveyId { get; set; }
    public long CustomerCode { get; set; }
}

internal sealed class GetUserParticipationStatusQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetUserParticipationStatusQuery, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(GetUserParticipationStatusQuery request,
        CancellationToken cancellationToken)
    {
        var response = await unitOfWorkContext.GetUnitOfWork().SurveyResponseRepository.HasUserParticipatedInSurvey(
            request.SurveyId, request.CustomerCode);
        return BaseCommandResponse<bool>.Success(response);
    }
}
