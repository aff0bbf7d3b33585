/*
 * Loads the cheque opening document and reshapes it for display. Handle asks the repository for
 * the opening serial and returns a response with null Data when that serial is 0; otherwise it
 * loads that treasury document. Each item without a LinkCode is a main item, paired with the item
 * whose LinkCode points at it. Amounts and currency come from the main item, while cheque and
 * account details come from the paired item. The pairs are split into incoming and outgoing cheque
 * lists, and the header account codes are taken from the first main item.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{
    internal sealed class GetChequeOpeningDocumentQueryHandler : IRequestHandler<GetChequeOpeningDocumentQuery, BaseCommandResponse<ChequeOpeningDocumentDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetChequeOpeningDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;
        public async Task<BaseCommandResponse<ChequeOpeningDocumentDto>> Handle(GetChequeOpeningDocumentQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A serial of 0 is treated as no opening document: the caller gets a response with
            // null Data rather than an exception.
            var chequeOpeningSerial = await unitOfWork.TreasuryDocumentRepository!.GetChequeOpeningSerialAsync();
            if (chequeOpeningSerial == 0)
            {
                return new BaseCommandResponse<ChequeOpeningDocumentDto>() { Data = null };
            }
            var mainTrs = await unitOfWork.TreasuryDocumentRepository.GetAsync(chequeOpeningSerial);
            var chequeIn = new List<ChequeOpeningDocumentItemInDto>();
            var chequeOut = new List<ChequeOpeningDocumentItemOutDto>();

            // items is a deferred query over mainTrs.Items; the loop enumerates it, and each
            // items.First() below enumerates it again.
            var items = mainTrs.Items.Where(x => !x.LinkCode.HasValue);
            foreach (var item in items)
            {
                var isChequeIn = item.TrsOperationTypeCode == (long)TrsOperationType.ChequeInSuspend;

                // The paired item is the one whose LinkCode equals this item's Code. For example,
                // main item 10 with ChequeInSuspend and item 11 with LinkCode 10 give one
                // ChequesIn entry whose number and date come from item 11. First throws if no item
                // links back.
                var assignor = mainTrs.Items.First(x => x.LinkCode == item.Code);

                // A ChequeInSuspend item is placed in ChequesIn and every other type in
                // ChequesOut; keep the two branches
                // paired with their DTO shapes.
                if (!isChequeIn)
                {
                    // Outgoing entries carry cheque-book and bank-account fields. A missing
                    // ChequeBookCode or ChequeCode becomes 0 through GetValueOrDefault, and
                    // DateLocal stays null when the cheque date is null.
                    chequeOut.Add(new ChequeOpeningDocumentItemOutDto()
                    {
                        Amount = item.Amount,
                        BaseAmount = item.BaseAmount,
                        TrsOperationTypeCode = item.TrsOperationTypeCode,
                        TrsOperationTypeName = item.TrsOperationTypeName,
                        Number = assignor.ChequeNumber,
                        ItemCode = item.Code,
                        ItemSummary = item.Summary,
                        Date = assignor.ChequeDate,
                        DateLocal = assignor.ChequeDate?.GetSystemDate(),
                        SayadId = assignor.ChequeSayadId,
                        ChequeBookCode = assignor.ChequeBookCode.GetValueOrDefault(),
                        ChequeBookName = assignor.ChequeBookName,
                        ChequeCode = assignor.ChequeCode.GetValueOrDefault(),
                        BankAccountCode = assignor.BankAccountCode,
                        BankAccountName = assignor.BankAccountName,
                        CurrencyTypeCode = item.CurrencyTypeCode,
                        CurrencyTypeName = item.CurrencyTypeName,
                        CurrencyRate = item.CurrencyRate,
                        CurrencyTypeDecimalCount = item.CurrencyTypeDecimalCount,
                        SubsidiaryAccountCode = assignor.SubsidiaryAccountCode!,
                        SubsidiaryAccountName = assignor.SubsidiaryAccountName!,
                        DetailAccountCode = assignor.DetailAccountCode,
                        DetailAccountName = assignor.DetailAccountName
                    });
                }
                else
                {
                    // Incoming entries carry the bank name, phone number and receiving cash desk
                    // instead of cheque-book data; amount and currency fields still come from the
                    // main item.
                    chequeIn.Add(new ChequeOpeningDocumentItemInDto()
                    {
                        Amount = item.Amount,
                        BaseAmount = item.BaseAmount,
                        BankName = assignor.BankName,
                        TrsOperationTypeCode = item.TrsOperationTypeCode,
                        TrsOperationTypeName = item.TrsOperationTypeName,
                        Number = assignor.ChequeNumber,
                        ItemCode = item.Code,
                        ItemSummary = item.Summary,
                        Date = assignor.ChequeDate,
                        DateLocal = assignor.ChequeDate?.GetSystemDate(),
                        SayadId = assignor.ChequeSayadId,
                        PhoneNo = assignor.ChequePhoneNo,
                        ChequeCode = assignor.ChequeCode.GetValueOrDefault(),
                        ToCashDeskCode = assignor.CashDeskCode,
                        ToCashDeskName = assignor.CashDeskName,
                        CurrencyTypeCode = item.CurrencyTypeCode,
                        CurrencyTypeName = item.CurrencyTypeName,
                        CurrencyRate = item.CurrencyRate,
                        CurrencyTypeDecimalCount = item.CurrencyTypeDecimalCount,
                        SubsidiaryAccountCode = assignor.SubsidiaryAccountCode!,
                        SubsidiaryAccountName = assignor.SubsidiaryAccountName!,
                        DetailAccountCode = assignor.DetailAccountCode,
                        DetailAccountName = assignor.DetailAccountName
                    });
                }

            }
            // Header account codes are copied from the first main item, so a document with no
            // unlinked items makes items.First() throw; AccDocumentNumber becomes 0 when absent.
            var result = new ChequeOpeningDocumentDto()
            {
                Serial = mainTrs.Serial,
                Date = mainTrs.Date,
                DateLocal = mainTrs.Date.GetSystemDate(),
                AccDocumentNumber = mainTrs.AccDocumentNumber.GetValueOrDefault(),
                FiscalYear = mainTrs.FiscalYear,
                IsConfirmed = mainTrs.IsConfirmed,
                IssuerUserCode = mainTrs.IssuerUserCode,
                Number = mainTrs.Number,
                Summary = mainTrs.Summary,
                ChequesIn = chequeIn,
                ChequesOut = chequeOut,
                SubsidiaryAccountCode = items.First().SubsidiaryAccountCode,
                DetailAccountCode = items.First().DetailAccountCode,
                CostCenterAccountCode = items.First().CostCenterAccountCode,
                ProjectAccountCode = items.First().ProjectAccountCode,
            };
            return new BaseCommandResponse<ChequeOpeningDocumentDto>() { Data = result };
        }
    }
}
