/*
 * Sets the state of a batch of reference documents for the fiscal year in the login token, then
 * records one log entry per code. The handler updates every code in one repository call and then
 * walks the same codes to insert an "Edit" log for each. State selects both the translated log
 * text and the success message, with one text for true and another for false.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public class ChangeReferenceDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// جدول تغییر وضعیت
    /// </summary>
    public IEnumerable<long> Codes { get; set; } = null!;

    /// <summary>
    /// وضعیت اعمال شده
    /// </summary>
    public bool State { get; set; }
}

internal sealed class ChangeReferenceDocumentStateCommandHandler
    : IRequestHandler<ChangeReferenceDocumentStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public ChangeReferenceDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                      ITranslate translate,
                                                      ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>>
        Handle(ChangeReferenceDocumentStateCommand request,
               CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The year comes from the login token, not the request, so the update and every log key
        // use the year the user is working in.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // All codes go to the repository in one call, so a single statement changes the whole
        // batch rather than one row per code.
        await unitOfWork.ReferenceDocumentRepository.UpdateStateAsync(fiscalYear, request.Codes, request.State);

        // Codes is enumerated a second time here, so a code listed twice gets two log rows.
        foreach (var code in request.Codes)
        {
            // The log key joins code and year with a semicolon; for example, code 17 in year 12
            // gives "17;12".
            await unitOfWork.ReferenceDocumentRepository.InsertLogAsync(request.State ? _translate.GetValue("تایید اسناد مرجع") : _translate.GetValue("برگشت از تایید اسناد مرجع"),
                                                                        "Edit", code + ";" + fiscalYear);
        }

        // Data is set to true once the update and all log inserts have returned.
        return new()
        {
            Data = true,
            Message = request.State ? _translate.GetValue("اسناد با موفقیت تایید شدند") :
                                      _translate.GetValue("اسناد با موفقیت برگشت از تایید شدند")
        };
    }
}
