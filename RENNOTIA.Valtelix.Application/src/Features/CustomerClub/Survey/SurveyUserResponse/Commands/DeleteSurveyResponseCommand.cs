/*
 * Deletes one stored survey response by its id through the survey response repository of the unit
 * of work taken from the context, and wraps the repository's boolean result in a command response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;

public class DeleteSurveyResponseCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Id { get; set; }
}

internal sealed class DeleteSurveyResponseCommandHandler(
    IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<DeleteSurveyResponseCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteSurveyResponseCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var response = await unitOfWork.SurveyResponseRepository.DeleteByIdentityAsync(request.Id);

        // The result goes back as a success even when the repository returns false, so callers
        // must read the boolean value.
        return BaseCommandResponse<bool>.Success(response);
    }
}
