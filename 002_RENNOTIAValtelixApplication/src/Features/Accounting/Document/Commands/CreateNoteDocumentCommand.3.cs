using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
/// <summary>
/// Carries all fields of NoteDocumentParamDto; the handler returns the new voucher number.
/// </summary>
public class CreateNoteDocumentCommand : NoteDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateNoteDocumentCommandHandler : IRequestHandler<CreateNoteDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    public CreateNoteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateNoteDocumentCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Credit and debit are rounded to the base currency's decimal places, e.g. 2 places turns
        // 10.456 into 10.46.
        int baseCurrencyTypeDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        NoteDocument entity = new(fiscalYear: request.FiscalYear,
            number: request.Number,
            dailyCode: request.DailyCode,
            referenceCode: request.ReferenceCode,
            date: request.Date,
            summary: request.Summary,
            issuerUsername: request.IssuerUsername,
            simulationCode: null,
            issuerSystem: 1);

        // Null Items produce a voucher header with no lines.
        request.Items?.ToList().ForEach(x =>
        {
            entity.AddItem(number: x.Index,
                detailCode: x.Account?.DetailCode,
                costCenterCode: x.Account?.CostCenterCode,
                projectCode: x.Account?.ProjectCode,
                subsidiaryCode: x.Account?.SubsidiaryCode,
                summary: x.Summary,
                credit: Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount),
                debit: Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount),
                trackingCode: x.TrackingCode,
                trackingDate: x.TrackingDate,
                currencyTypeCode: x.CurrencyTypeCode,
                currencyDebit: x.CurrencyDebit.ToDecimal(),
                currencyCredit: x.CurrencyCredit.ToDecimal());
        });

        await unitOfWork.NoteDocumentRepository.InsertAsync(entity);

        return new ()
        {
            Data = entity.Number,
            Message = string.Format(_translate.GetValue("سند حسابداری یاداشت به شماره {0} با موفقیت ثبت شد"), entity.Number)
        };
    }
}
