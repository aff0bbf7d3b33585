/*
 * Fetches the poll definition for this login's lock serial from the Talroza service and stores it
 * locally. It builds a PollHeader from the poll type, attaches the poll order as a lock entry and
 * adds each question with its six options. It then hands the aggregate to
 * ExtendedRepository.UpdatePollAsync. Data is true in every path.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Commands;

public class SyncPollCommand : IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class SyncPollCommandHandler : IRequestHandler<SyncPollCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITalrozaService     _talrozaService;
    private readonly ITokenHelper       _tokenHelper;

    public SyncPollCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, ITokenHelper tokenHelper)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._talrozaService     = talrozaService;
        this._tokenHelper       = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SyncPollCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = this._unitOfWorkContext.GetUnitOfWork();

        // The serial is trimmed and passed through CodeStringDotNet twice; the service receives
        // this transformed value, not the raw serial.
        var lockSerial = this._tokenHelper.LoginInfo.LockSerial.Trim().CodeStringDotNet().CodeStringDotNet();
        var pollModel = await this._talrozaService.GetPollDataAsync(lockSerial);

        // With no poll or no poll type, nothing is stored, and the call still reports success.
        if (pollModel == null || pollModel.PollType == null)
        {
            return new()
            {
                Data = true
            };
        }

        // The type code is narrowed to a byte, matching the byte PollHeaderCode that answers
        // carry.
        var poll = new PollHeader(pollModel.PollType.Code.ToByte(), pollModel.PollType.Name, pollModel.PollType.Az_Date, pollModel.PollType.Ta_Date, pollModel.PollType.IsActive, pollModel.PollType.Description);
        // PollOrder is read without a check, so the service must return it whenever PollType is
        // present.
        poll.AddPollLock(pollModel.PollOrder.Code.ToInt(), pollModel.PollOrder.Sh1Id, pollModel.PollOrder.AzDate, pollModel.PollOrder.TaDate, pollModel.PollOrder.IsActive);

        foreach (var question in pollModel.PollQuestions)
        {
            // Question Code becomes an int and Radif a byte.
            poll.AddQuestion(question.Code.ToInt(), question.Name, question.Radif.ToByte(), question.Descr, question.Options1, question.Options2, question.Options3, question.Options4, question.Options5, question.Options6);
        }

        await unitOfWork.ExtendedRepository.UpdatePollAsync(poll);

        return new()
        {
            Data = true
        };
    }
}
