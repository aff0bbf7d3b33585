/*
 * Rewrites a capital document from request data. The handler builds a new CapitalDocument
 * aggregate from the request header, adding the current fiscal year and user code from the login
 * token. It adds each request item without an account, saves the document through UpdateAsync, and
 * writes an edit log keyed by the serial.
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

internal sealed class UpdateCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate, ITokenHelper tokenHelper) : IRequestHandler<UpdateCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCapitalDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Fiscal year and issuer come from the current login, not from the stored document.
        // Editing therefore sets them to the editing user and the current year.
        var document = new Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(request.CapitalistCode,
            request.Date, request.Summary, tokenHelper.LoginInfo.CurrentYear.ToShort(),
            tokenHelper.LoginInfo.UserCode.ToInt(), request.Serial, request.Number);
        
        foreach (var item in request.Items)
        {
            // Items are added with a null account, and accounts are assigned separately by the
            // set-account command.
            document.AddItem(item.Amount.ToLong(), item.Summary, item.TrackingCode,
                item.TrackingDate, null, item.Code);
        }

        await unitOfWork.CapitalDocumentRepository.UpdateAsync(document);

        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(
            translate.GetValue("ویرایش سند تنخواه"), "Edit",
            request.Serial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("ویرایش سند تنخواه با موفقیت انجام شد")
        };
    }
}
