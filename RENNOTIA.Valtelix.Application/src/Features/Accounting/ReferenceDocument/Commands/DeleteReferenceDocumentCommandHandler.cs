/*
 * Deletes reference documents by code, using the fiscal year from the current login. It first
 * clears the link from accounting documents to these codes, then deletes the references for that
 * year, then logs each deleted code. The success message comes from the translation helper.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

internal sealed class DeleteReferenceDocumentCommandHandler : IRequestHandler<DeleteReferenceDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _context;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _token;

    public DeleteReferenceDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _context = unitOfWorkContext;
        _translate = translate;
        _token = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteReferenceDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _context.GetUnitOfWork();
        var fiscalYear = _token.LoginInfo.CurrentYear.ToShort();

        // Unlinking runs before the delete, while the reference records still exist.
        await unitOfWork.DocumentRepository.UnLinkReferenceDocumentAsync(request.Codes);
        await unitOfWork.ReferenceDocumentRepository.DeleteAsync(request.Codes, fiscalYear);
        // Each code gets its own "Del" log entry, keyed as "code;year" like the insert log.
        foreach (var code in request.Codes)
            await unitOfWork.ReferenceDocumentRepository.InsertLogAsync(_translate.GetValue("حذف سند مرجع"), "Del", code + ";" + fiscalYear);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteReferenceDocumentWasSuccessful
        };
    }
}
