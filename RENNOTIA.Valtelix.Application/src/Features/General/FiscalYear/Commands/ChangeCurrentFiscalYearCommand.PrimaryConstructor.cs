/*
 * Switches the current user's fiscal year. The handler loads the chosen year and copies its code,
 * name and date bounds into the current LoginInfo. It then pushes that LoginInfo to the web
 * session and saves the year code as a per-user key value, both through further mediator commands.
 * Next it reissues the token from the changed LoginInfo and writes a log entry. Because the
 * session, key-value and token steps all read the same mutated LoginInfo object, its fields must
 * be set before any of them runs.
 */
using Utils;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;

public class ChangeCurrentFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class ChangeCurrentFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    : IRequestHandler<ChangeCurrentFiscalYearCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(ChangeCurrentFiscalYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This object is edited in place, so later reads of _tokenHelper.LoginInfo within this
        // call may see the new values.
        var loginInfo = _tokenHelper.LoginInfo;
        var fiscalYear = await unitOfWork.FiscalYearRepository.GetAsync(request.Code);
        loginInfo.CurrentYear = fiscalYear!.Code.ToLong();
        loginInfo.CurrentYearName = fiscalYear.Name;
        // StartSalMali and EndSalMali receive the dates as DateTime values. CurrentYearFromDate
        // and CurrentYearToDate receive them as GetSystemDate output.
        loginInfo.StartSalMali = fiscalYear.FromDate.ToDateTime();
        loginInfo.EndSalMali = fiscalYear.ToDate.ToDateTime();
        loginInfo.CurrentYearFromDate = fiscalYear.FromDate.GetSystemDate();
        loginInfo.CurrentYearToDate = fiscalYear.ToDate.GetSystemDate();
        await _mediator.Send(new UpdateWebSessionCommand { LoginInfo = loginInfo }, cancellationToken);
        // Section is the user's code, so each user keeps a separate CurrentSalMali value.
        await _mediator.Send(new SetKeyValueCommand { Key = "CurrentSalMali", Value = fiscalYear.Code!.ToString(), Section = _tokenHelper.LoginInfo.UserCode!.ToString() }, cancellationToken);
        // Runs after the session update, so the new token and the session both carry the same
        // year.
        _tokenHelper.ChangeToken(loginInfo);
        // The log's second argument is an empty string here, while the create, update and delete
        // handlers pass "Ins", "Edit" or "Del".
        await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("تعویض سال مالی جاری"), "", request.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("سال مالی جاری با موفقیت تغییر کرد") };
    }
}
