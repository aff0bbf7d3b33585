using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class CreateCapitalDocumentCommand : CapitalDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
}

/// <summary>
/// Creates a document and its items under the login's current fiscal year and user code.
/// </summary>
internal sealed class CreateCapitalDocumentCommandHandler : IRequestHandler<CreateCapitalDocumentCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    private ITokenHelper _tokenHelper;

    public CreateCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCapitalDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(request.CapitalistCode, request.Date, request.Summary, _tokenHelper.LoginInfo.CurrentYear.ToShort(),
            _tokenHelper.LoginInfo.UserCode.ToInt(), null, request.Number);
        // Items are added through the entity in request order. An empty list creates a document
        // with no items.
        foreach (var item in request.Items)
        {
            entity.AddItem(item.Amount.ToLong(), item.Summary,
                item.TrackingCode, item.TrackingDate);
        }
        // Serial is read after InsertAsync for both the log and the response, so the log has to
        // follow the insert.
        await unitOfWork.CapitalDocumentRepository.InsertAsync(entity);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue(
            "ایجاد سند تنخواه"), "Ins", entity.Serial.ToString());


        return new BaseCommandResponse<long>
        {
            Data = entity.Serial,
            Message = _translate.InsertFundDocumentWasSuccessful
        };
    }
}
