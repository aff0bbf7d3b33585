/*
 * Pushes the current user's stored poll answer to the Talroza service. It loads the answer by user
 * name and maps each detail into a PollDetail. It collects the user's role names and sends
 * everything with the login's LockSerial. If the send succeeds, it marks the answer as sent. Data
 * is true in every path, so callers cannot tell from the result whether anything was sent.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Commands;

public class SyncPollAnswerCommand : IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class SyncPollAnswerCommandHandler : IRequestHandler<SyncPollAnswerCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITalrozaService     _talrozaService;
    private readonly ITokenHelper       _tokenHelper;

    public SyncPollAnswerCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, ITokenHelper tokenHelper)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._talrozaService     = talrozaService;
        this._tokenHelper       = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SyncPollAnswerCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = this._unitOfWorkContext.GetUnitOfWork();

        var userName = this._tokenHelper.LoginInfo.UserName;

        // Null means this user has no stored answer, and the handler returns without calling the
        // service.
        var pollAnswer = await unitOfWork.UserPollRepository.GetAsync(userName);

        if (pollAnswer != null)
        {
            var pollDetails = new List<PollDetail>();

            foreach (var item in pollAnswer.Details)
            {
                pollDetails.Add(new()
                {
                    CodeQuestion = item.QuestionCode,
                    OptionSel = item.SelectedOption
                });
            }

            // The user code from the token is converted with ToInt before the role lookup.
            var pollRoles = await unitOfWork.UserRepository.GetRolesAsync(this._tokenHelper.LoginInfo.UserCode.ToInt(), "");

            // Roles "A" and "B" become "A,B"; a user with no roles sends null rather than an empty
            // string.
            var rolNames = pollRoles.Any() ? pollRoles.Select(x => x.Name).Join(",") : null;

            var isSuccess = await this._talrozaService.InsertPollAnswerAsync(this._tokenHelper.LoginInfo.LockSerial, new()
            {
                PollAnswer = new()
                {
                    Code = pollAnswer.Code,
                    NameUser = pollAnswer.UserName,
                    Tozihat = pollAnswer.Summary,
                    CodeType = pollAnswer.PollHeaderCode,
                    RegDateTime = pollAnswer.RegDateTimeFa,
                    IsRabet = true,
                    UserRolls = rolNames
                },
                PollDetails = pollDetails
            });

            // On a failed send the stored answer's sent state is left unchanged.
            if (isSuccess)
            {
                // The sent state is updated by poll header code and user name, not by the answer's
                // own Code.
                await unitOfWork.UserPollRepository.UpdateSentStateAsync(pollAnswer.PollHeaderCode, userName);
            }
        }

        return new()
        {
            Data = true
        };
    }
}
