/*
 * Sets the confirmation state of a batch of reference documents in the logged-in user's current
 * fiscal year, then writes one log entry per document. The year comes from the login token rather
 * than from the request, so a caller can only touch documents of the year it is logged into. The
 * log text and the returned message both follow State: true gives the confirm wording and false
 * gives the unconfirm wording, each passed through the translator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

internal sealed class ChangeReferenceDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper) : IRequestHandler<ChangeReferenceDocumentStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(ChangeReferenceDocumentStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // All codes go to the repository in one call. Logging happens only after this call
        // returns, so a failed update leaves no log entries.
        await unitOfWork.ReferenceDocumentRepository.UpdateStateAsync(fiscalYear, request.Codes, request.State);

        foreach (long code in request.Codes)
        {
            // The log key joins the code and the year with a semicolon: code 42 in fiscal year
            // 1403 is logged as "42;1403".
            await unitOfWork.ReferenceDocumentRepository.InsertLogAsync(request.State ? _translate.GetValue("تایید اسناد مرجع") : _translate.GetValue("برگشت از تایید اسناد مرجع"), "Edit", (code + ";" + fiscalYear));
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = request.State ? _translate.GetValue("اسناد با موفقیت تایید شدند") : _translate.GetValue("اسناد با موفقیت برگشت از تایید شدند")
        };
    }
}
