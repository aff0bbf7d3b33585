/*
 * Replaces a capital document's header and items with the values in the request, then logs the
 * edit. The handler builds a domain CapitalDocument from the request, taking fiscal year and
 * issuer user from the token's login info. It adds each item without an account, hands the
 * document to UpdateAsync and then writes the log entry.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class UpdateCapitalDocumentCommand : CapitalDocumentParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}

internal sealed class UpdateCapitalDocumentCommandHandler : IRequestHandler<UpdateCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCapitalDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Fiscal year and issuing user come from the current login, not from the request, so the
        // editing user is the one passed as issuer. Both values are converted with ToShort(-1) and
        // ToInt(-1).
        var capitalDocument = new RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(request.CapitalistCode, request.Date, request.Summary, _tokenHelper.LoginInfo.CurrentYear.ToShort(-1), _tokenHelper.LoginInfo.UserCode.ToInt(-1), request.Serial, request.Number);
        foreach (var item in request.Items)
        {
            // Accounts are passed as null here; item accounts are supplied through
            // SetAccountCapitalDocumentCommand.
            capitalDocument.AddItem(item.Amount.ToLong(-1), item.Summary, item.TrackingCode, item.TrackingDate, null, item.Code);
        }

        await unitOfWork.CapitalDocumentRepository.UpdateAsync(capitalDocument);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue("ویرایش سند تنخواه"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ویرایش سند تنخواه با موفقیت انجام شد")
        };
    }
}
