using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
    public class UpdateDocumentCommand : DocumentParamDto, IRequest<BaseCommandResponse<long>>
    {
        public string DateLocal { get; set; } = default!;
        public long CurrentNumber { get; set; }
        public DocumentState CurrentState { get; set; }
        public SystemModule RequesterSystem { get; set; }
    }

    internal sealed class UpdateDocumentCommandHandler : IRequestHandler<UpdateDocumentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        private readonly IMediator mediator;
        private readonly ITokenHelper tokenHelper;
        private readonly IDocumentValidation documentValidation;

        public UpdateDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IMediator mediator,
            ITokenHelper tokenHelper,
            IDocumentValidation documentValidation)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
            this.mediator = mediator;
            this.tokenHelper = tokenHelper;
            this.documentValidation = documentValidation;
        }

        public async Task<BaseCommandResponse<long>> Handle(UpdateDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            BaseCommandResponse<DocumentDto> gettingDocumentResponse = await mediator.Send(new GetDocumentQuery()
            {
                FiscalYear = request.FiscalYear,
                Number = request.CurrentNumber,
                IsNote = request.CurrentState == DocumentState.Note
            });

            var document = gettingDocumentResponse.Data;

            if (request.CurrentState != DocumentState.Note)
            {
                if (document.IssuerSystem != request.RequesterSystem) // document is belongs to another system, so we can update just summary and tracking code
                {
                    foreach (var item in request.Items)
                        await unitOfWork.DocumentRepository.UpdateArticleAsync(item.Code!.GetValueOrDefault(), item.Summary, item.TrackingCode);

                    if (request.DailyCode > 0)
                        await unitOfWork.DocumentRepository.UpdateDailyCodeAsync(request.DailyCode, request.CurrentNumber);

                    return new BaseCommandResponse<long>()
                    {
                        Data = request.CurrentNumber,
                        Message = translate.GetValue("ویرایش ریز سند با موفقیت انجام شد")
                    };
                }

                var entity = new Domain.Entities.Accounting.Document(request.CurrentNumber, request.Number, request.DailyCode,
                    request.ReferenceCode, request.Date.Date, request.Summary, request.FiscalYear);

                var baseCurrencyTypeDecimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
                request.Items?.ToList().ForEach(x =>
                {
                    entity.AddItem(x.Index, x.Account.DetailCode, x.Account.CostCenterCode, x.Account.ProjectCode, x.Account.SubsidiaryCode,
                        x.Summary, Math.Round(x.Credit.ToDecimal(decimal.Zero), baseCurrencyTypeDecimalCount),
                        Math.Round(x.Debit.ToDecimal(decimal.Zero), baseCurrencyTypeDecimalCount), x.TrackingCode,
                        x.TrackingDate, x.CurrencyTypeCode, x.CurrencyDebit.ToDecimal(decimal.Zero), x.CurrencyCredit.ToDecimal(decimal.Zero),
                        x.ReferenceTable, x.ReferenceKey, x.Code);
                });

                await unitOfWork.DocumentRepository.UpdateAsync(entity);

                var balanceTypeErrorMessages = await documentValidation.GetBalanceTypeOfSubsidiariesErrorsAsync(
                    entity.Number, entity.Date, entity.FiscalYear);

                if (balanceTypeErrorMessages.Any())
                    throw new ApplicationException(balanceTypeErrorMessages.Join("\n"));

                var maxCreditErrorMessages = await documentValidation.GetDetailAccountMaxCreditErrorsAsync(entity);

                if (maxCreditErrorMessages.Any())
                    throw new ApplicationException(maxCreditErrorMessages.Join("\n"));

                return new BaseCommandResponse<long>()
                {
                    Data = entity.Number,
                    Message = string.Format(translate.GetValue("سند حسابداری شماره {0} با موفقیت ویرایش شد"), entity.Number)
                };
            }
            var responseMessages = new List<string>();

            var deleteDocumentResponse = await mediator.Send(new DeleteNoteDocumentCommand()
            {
                Numbers = new long[] { request.CurrentNumber },
                FiscalYear = request.FiscalYear,
                DeleteAttachment = true
            }, cancellationToken);

            responseMessages.Add(deleteDocumentResponse.Message);

            var createResponse = await mediator.Send(new CreateDocumentCommand()
            {
                Attachments = request.Attachments,
                Items = request.Items,
                Date = request.Date,
                Summary = request.Summary,
                State = DocumentState.Temp,
                FiscalYear = document.FiscalYear,
                BranchCode = document.BranchCode,
                Type = document.Type,
                IssuerSystem = SystemModule.Accounting
            });
            responseMessages.Add(createResponse.Message);

            if (request.Attachments != null)
            {
                foreach (AttachmentCommandDto attachment in request.Attachments)
                {
                    await mediator.Send(new CreateAttachmentCommand()
                    {
                        IsNote = false,
                        Key = createResponse.Data + ";" + request.FiscalYear,
                        IssuerSystem = SystemModule.Accounting
                    });
                }
            }

            return new BaseCommandResponse<long>()
            {
                Data = createResponse.Data,
                Message = responseMessages.Join("<br />")
            };
        }
    }
}
