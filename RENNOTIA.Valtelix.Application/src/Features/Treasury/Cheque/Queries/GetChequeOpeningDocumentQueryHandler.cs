/*
 * Rebuilds the cheque opening treasury document as header fields plus separate lists of received
 * and issued cheques. A serial of zero from the repository means there is no such document, and
 * the response then carries null Data. Otherwise, each item without a LinkCode is paired with the
 * item whose LinkCode points at it. The unlinked item supplies the amount, currency and summary,
 * and the linked one supplies the cheque, bank and account details. The header's account codes are
 * copied from the first unlinked item.
 */
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{
    internal sealed class GetChequeOpeningDocumentQueryHandler : IRequestHandler<GetChequeOpeningDocumentQuery, BaseCommandResponse<ChequeOpeningDocumentDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
       
        public GetChequeOpeningDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
           
        }
        public async Task<BaseCommandResponse<ChequeOpeningDocumentDto>> Handle(GetChequeOpeningDocumentQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var chequeOpeningSerial = await unitOfWork.TreasuryDocumentRepository.GetChequeOpeningSerialAsync();

            // Zero marks the absence of an opening document, so the handler returns early instead
            // of loading serial 0.
            if(chequeOpeningSerial == 0)
            {
                return new()
                {
                    Data = null
                };
            }

            var doc = await unitOfWork.TreasuryDocumentRepository.GetAsync(chequeOpeningSerial);
            var chequesIn = new List<ChequeOpeningDocumentItemInDto>();
            var chequesOut = new List<ChequeOpeningDocumentItemOutDto>();
            // Unlinked items are the primary entries of each pair. The query is deferred, so the
            // foreach and each First() call below re-run the filter over doc.Items.
            var unlinkedItems = doc.Items.Where(x => x.LinkCode == null);

            // Each iteration adds exactly one DTO, so ChequesIn and ChequesOut together hold one
            // entry per unlinked item.
            foreach (var item in unlinkedItems)
            {
                // A Cheque_Out operation marks an issued cheque, which goes to ChequesOut. Any other
                // code is treated as a received cheque and goes to ChequesIn.
                var isOut = item.TrsOperationTypeCode == (int)TrsOperationType.Cheque_Out;
                // Finds the partner item whose LinkCode equals this item's Code. For example, an
                // item with Code 10 and a null LinkCode pairs with the item that has Code 11 and
                // LinkCode 10. First throws InvalidOperationException if no partner exists, and
                // only the first match is used when several exist.
                var correspondingChequeItem = doc.Items.First(x => x.LinkCode == item.Code);

                if(isOut)
                {
                    // Issued cheques take cheque-book and bank-account data from the partner. A
                    // missing cheque-book code or cheque code becomes 0 through GetValueOrDefault.
                    chequesOut.Add(new ChequeOpeningDocumentItemOutDto
                    {
                        Amount = item.Amount,
                        BaseAmount = item.BaseAmount,
                        TrsOperationTypeCode = item.TrsOperationTypeCode,
                        TrsOperationTypeName = item.TrsOperationTypeName,
                        Number = correspondingChequeItem.ChequeNumber,
                        ItemCode = item.Code,
                        ItemSummary = item.Summary,
                        Date = correspondingChequeItem.ChequeDate,
                        DateLocal = correspondingChequeItem.ChequeDate?.GetSystemDate(),
                        SayadId = correspondingChequeItem.ChequeSayadId,
                        ChequeBookCode = correspondingChequeItem.ChequeBookCode.GetValueOrDefault(),
                        ChequeBookName = correspondingChequeItem.ChequeBookName,
                        ChequeCode = correspondingChequeItem.ChequeCode.GetValueOrDefault(),
                        BankAccountCode = correspondingChequeItem.BankAccountCode,
                        BankAccountName = correspondingChequeItem.BankAccountName,
                        CurrencyTypeCode = item.CurrencyTypeCode,
                        CurrencyTypeName = item.CurrencyTypeName,
                        CurrencyRate = item.CurrencyRate,
                        CurrencyTypeDecimalCount = item.CurrencyTypeDecimalCount,
                        SubsidiaryAccountCode = correspondingChequeItem.SubsidiaryAccountCode,
                        SubsidiaryAccountName = correspondingChequeItem.SubsidiaryAccountName,
                        DetailAccountCode = correspondingChequeItem.DetailAccountCode,
                        DetailAccountName = correspondingChequeItem.DetailAccountName,
                    });
                }
                else
                {
                    // Received cheques take the bank name, phone number and receiving cash desk
                    // from the partner instead, and carry no cheque-book fields.
                    chequesIn.Add(new ChequeOpeningDocumentItemInDto
                    {
                        Amount = item.Amount,
                        BaseAmount = item.BaseAmount,
                        BankName = correspondingChequeItem.BankName,
                        TrsOperationTypeCode = item.TrsOperationTypeCode,
                        TrsOperationTypeName = item.TrsOperationTypeName,
                        Number = correspondingChequeItem.ChequeNumber,
                        ItemCode = item.Code,
                        ItemSummary = item.Summary,
                        Date = correspondingChequeItem.ChequeDate,
                        DateLocal = correspondingChequeItem.ChequeDate?.GetSystemDate(),
                        SayadId = correspondingChequeItem.ChequeSayadId,
                        PhoneNo = correspondingChequeItem.ChequePhoneNo,
                        ChequeCode = correspondingChequeItem.ChequeCode.GetValueOrDefault(),
                        ToCashDeskCode = correspondingChequeItem.CashDeskCode,
                        ToCashDeskName = correspondingChequeItem.CashDeskName,
                        CurrencyTypeCode = item.CurrencyTypeCode,
                        CurrencyTypeName = item.CurrencyTypeName,
                        CurrencyRate = item.CurrencyRate,
                        CurrencyTypeDecimalCount = item.CurrencyTypeDecimalCount,
                        SubsidiaryAccountCode = correspondingChequeItem.SubsidiaryAccountCode,
                        SubsidiaryAccountName = correspondingChequeItem.SubsidiaryAccountName,
                        DetailAccountCode = correspondingChequeItem.DetailAccountCode,
                        DetailAccountName = correspondingChequeItem.DetailAccountName
                    });
                }
            }

            // AccDocumentNumber becomes 0 when the document has none. DateLocal values, here and
            // in the items, come from GetSystemDate applied to the stored dates. The account codes
            // come only from the first unlinked item. First throws if the document has no unlinked
            // items, even though the loop above simply ran zero times.
            var outputData = new ChequeOpeningDocumentDto
            {
                Serial = doc.Serial,
                Date = doc.Date,
                DateLocal = doc.Date.GetSystemDate(),
                AccDocumentNumber = doc.AccDocumentNumber.GetValueOrDefault(),
                FiscalYear = doc.FiscalYear,
                IsConfirmed = doc.IsConfirmed,
                IssuerUserCode = doc.IssuerUserCode,
                Number = doc.Number,
                Summary = doc.Summary,
                ChequesIn = chequesIn,
                ChequesOut = chequesOut,
                SubsidiaryAccountCode = unlinkedItems.First().SubsidiaryAccountCode,
                DetailAccountCode = unlinkedItems.First().DetailAccountCode,
                CostCenterAccountCode = unlinkedItems.First().CostCenterAccountCode,
                ProjectAccountCode = unlinkedItems.First().ProjectAccountCode,
            };

            return new()
            {
                Data = outputData,
            };
        }
    }
   
}
