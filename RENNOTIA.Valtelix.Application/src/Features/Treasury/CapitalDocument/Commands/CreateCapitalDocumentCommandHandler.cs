/*
 * Creates a capital document from a command. The fiscal year and the issuing user's code come from
 * the current login. Each requested item is added to the aggregate with its amount converted to
 * long. The document is then inserted and a log entry is written under its serial. That serial is
 * returned with a success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

internal sealed class CreateCapitalDocumentCommandHandler
    : IRequestHandler<CreateCapitalDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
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

        // The fiscal year is the login's CurrentYear converted to short, and the issuer is the
        // login's UserCode converted to int. The number is passed by name from the request.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(request.CapitalistCode, request.Date, request.Summary,
            _tokenHelper.LoginInfo.CurrentYear.ToShort(), _tokenHelper.LoginInfo.UserCode.ToInt(), number: request.Number);

        foreach (var item in request.Items)
        {
            // Items go through the entity's AddItem rather than straight into a list, so the
            // aggregate sees each one as it is added.
            entity.AddItem(item.Amount.ToLong(), item.Summary, item.TrackingCode, item.TrackingDate);
        }

        // The log entry and the response both read entity.Serial after InsertAsync has run.
        await unitOfWork.CapitalDocumentRepository.InsertAsync(entity);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue("ایجاد سند تنخواه"), "Ins", entity.Serial.ToString());

        return new BaseCommandResponse<long>()
        {
            Data = entity.Serial,
            Message = _translate.InsertFundDocumentWasSuccessful,
        };
    }
}
