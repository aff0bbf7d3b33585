/*
 * Confirms a set of reference documents in the current fiscal year, or takes them back out of
 * confirmation. The handler reads the year from the login token and has the reference-document
 * repository change the state of the given codes. It then reports true with a translated message
 * that matches the requested state. ConfirmReferenceDocumentValidator rejects an empty code list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public class ConfirmReferenceDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }

    /// <summary>
    /// True confirms the documents; false takes them back out of the confirmed state.
    /// </summary>
    public bool ConfirmationState { get; set; }


}

internal sealed class ConfirmReferenceDocumentCommandHandler : IRequestHandler<ConfirmReferenceDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    public ConfirmReferenceDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;

        _translate = translate;

        _tokenHelper = tokenHelper;

    }


    public async Task<BaseCommandResponse<bool>> Handle(ConfirmReferenceDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        await unitOfWork.ReferenceDocumentRepository.ChangeConfirmationStateAsync(fiscalYear, request.Codes, request.ConfirmationState);
        // Data is true whenever the repository call returns without throwing, so only the message
        // tells the two states apart.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = request.ConfirmationState
                ? _translate.GetValue("اسناد با موفقیت تایید شدند")
                : _translate.GetValue("اسناد با موفقیت برگشت از تایید شدند")
        };
    }
}
