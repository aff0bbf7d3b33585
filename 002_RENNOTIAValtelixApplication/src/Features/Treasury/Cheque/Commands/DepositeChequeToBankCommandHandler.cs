using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Posts one treasury document per received cheque, moving it from its current cash desk to the
    /// bank's floating cheque account.
    /// </summary>
    internal sealed class DepositeChequeToBankCommandHandler : IRequestHandler<DepositeChequeToBankCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly ITranslate __translate;
        private readonly IMediator __mediator;
        public DepositeChequeToBankCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            this.__unitOfWorkContext = unitOfWorkContext;
            this.__translate = translate;
            this.__mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(DepositeChequeToBankCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = this.__unitOfWorkContext.GetUnitOfWork();
            List<string> messages = new();
            List<long> serials = new();

            // The configured person group decides below whether the bank side uses the cheque's
            // own detail account or the bank's.
            string lnk = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group");
            var correspondentDetailAccountGroup = lnk.ToLong();
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
            // With no bank account found, the check runs against subsidiary code 0.
            var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup, bankAccount?.FloatingChequeSubsidiaryAccountCode ?? 0);

            foreach (var code in request.ChequeCodes)
            {
                var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

                //قبلا از صندوق از طریق همین فرامین به حساب شناور بانک واگزار شده
                AssignorCommandDto from = new AssignorCommandDto();
                // The article with the highest code is the cheque's latest position, so its "To"
                // side becomes the new "From". First() throws when the cheque has no turnover.
                var data = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
                // The earliest article holds the original payer, kept as the cheque's
                // correspondent.
                var firstData = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
                from.Type = AssignorType.CashDesk;
                from.Code = data.ToCashDeskCode ?? 0;
                from.Name = data.ToCashDeskName;
                from.SubsidiaryCode = data.ToSubsidiaryAccountCode;
                from.DetailCode = data.ToDetailAccountCode;
                from.CostCenterCode = data.ToCostCenterAccountCode;
                from.ProjectCode = data.ToProjectAccountCode;

                AssignorCommandDto to = new AssignorCommandDto
                {
                    Type = AssignorType.BankAccount,
                    Code = request.BankAccountCode,
                    Name = bankAccount?.Name,
                    SubsidiaryCode = bankAccount?.FloatingChequeSubsidiaryAccountCode ?? 0,
                    DetailCode = hasLinkCorrespondent ? from.DetailCode : bankAccount?.DetailAccountCode
                };


                var item = new TreasuryDocumentItemCommandDto
                {
                    From = from,
                    To = to,
                    Amount = data.Amount,
                    TrsOperationType = TrsOperationType.AcceptanceDeposite,
                    CurrencyTypeCode = data.CurrencyTypeCode,
                    CurrencyRate = data.CurrencyRate,
                    BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                    ChequeIn = new ChequeInCommandDto
                    {
                        Code = code,
                        Number = data.ChequeNumber,
                        Date = data.ChequeDate,
                        Type = (ChequeType)data.ChequeType,
                        CorrespondentCode = firstData.FromCorrespondentCode,
                        Summary = chequeTurnover.First().ChequeSummary
                    }
                };
                var createRequest = new CreateTrsDocumentCommand
                {
                    Summary = request.Summary,
                    Date = request.Date,
                    Items = new[] { item },
                    IssuerSystem = SystemModule.Treasury
                };
                // Each cheque gets its own document; a failure partway leaves earlier documents
                // posted and no log entry written.
                var response = await this.__mediator.Send(createRequest, cancellationToken);
                messages.Add(response.Message);
                serials.Add(response.Data);
            }

            messages.Add(__translate.GetValue("عملیات واگذار چک به بانک با موفقیت انجام شد"));
            //درج گزارش فعالیت
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(__translate.GetValue("عملیات واگذار چک به بانک") + " " + __translate.GetValue("کد چک") + ":" + string.Join(",", request.ChequeCodes), "Ins", "");
            return new BaseCommandResponse<string>
            {
                Data = string.Join(",", serials),
                Message = string.Join("<br />", messages)
            };
        }
    }
}
