/*
 * Returns every question of one poll by passing the request's HeaderCode to
 * ExtendedRepository.GetAllPollQuestionAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;

internal sealed class GetAllPollQuestionQueryHandler : IRequestHandler<GetAllPollQuestionQuery, BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllPollQuestionQueryHandler(
        IUnitOfWorkContext unitOfWorkContext)
    {
        this._unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<QuestionDto>>> Handle(GetAllPollQuestionQuery request, CancellationToken cancellationToken)
    {
        // No filtering or mapping happens here, so whatever the repository returns, including an
        // empty or null result, goes straight into Data.
        var result = await this._unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetAllPollQuestionAsync(request.HeaderCode);

        return new()
        {
            Data = result
        };
    }
}
