/*
 * Saves the current user's answer to a poll. It builds a PollAnswer aggregate from the header
 * code, the logged-in user's name and the summary. It then adds one detail per submitted question
 * and inserts the aggregate through the unit of work's UserPollRepository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Commands;

public class CreatePollAnswerCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// A byte, so only header codes 0–255 can be answered.
    /// </summary>
    public byte                              PollHeaderCode { get; set; }
    public string?                           Summary        { get; set; }
    public IEnumerable<PollAnswerDetailParamDto> Details { get; set; } = [];
}

internal sealed class CreatePollAnswerCommandHandler : IRequestHandler<CreatePollAnswerCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper       _tokenHelper;

    public CreatePollAnswerCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._tokenHelper       = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreatePollAnswerCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = this._unitOfWorkContext.GetUnitOfWork();

        // The user name comes from the token, not the request, so an answer is always recorded
        // against the caller.
        var pollAnswer = new PollAnswer(request.PollHeaderCode, this._tokenHelper.LoginInfo.UserName, request.Summary);

        // An empty Details list still inserts an answer, just with no details.
        foreach (var item in request.Details)
        {
            pollAnswer.AddDetail(item.QuestionCode, item.SelectedOption);
        }

        await unitOfWork.UserPollRepository.InsertAsync(pollAnswer);

        // True is returned once the insert completes.
        return new()
        {
            Data = true
        };
    }
}
