/*
 * Answers whether a customer has already taken part in a survey, reading from the default database
 * or from a named one. The handler picks the unit of work inline and returns the repository's bool
 * as a success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Queries;

public class GetUserParticipationStatusByDatabaseQuery : IRequest<BaseCommandResponse<bool>>
{
    public int SurveyId { get; set; }
    public long CustomerCode { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class GetUserParticipationStatusByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetUserParticipationStatusByDatabaseQuery, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(GetUserParticipationStatusByDatabaseQuery request,
        CancellationToken cancellationToken)
    {
         // A null or empty DatabaseName means the current unit of work; otherwise Create opens the
         // named database before querying.
         var response = await (string.IsNullOrEmpty(request.DatabaseName) ?
            unitOfWorkContext.GetUnitOfWork() : unitOfWorkContext.Create(request.DatabaseName))
            .SurveyResponseRepository.HasUserParticipatedInSurvey(request.SurveyId, request.CustomerCode);
        return BaseCommandResponse<bool>.Success(response);
    }
}
