/*
 * Updates an existing document type. The handler rebuilds the entity from the request fields plus
 * the code and passes it to UpdateAsync. The validator first requires a positive code and an
 * existing record. It then locks four fields whenever warehouse documents already use the type,
 * and it also applies the shared field rules.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands
{
    public class UpdateDocumentTypeCommand : DocumentTypeCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Identifies the record to replace. The other fields come from DocumentTypeCommandDto.
        /// </summary>
        public int Code { get; set; }
    }

    internal sealed class UpdateDocumentTypeCommandHandler : IRequestHandler<UpdateDocumentTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateDocumentTypeCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // The same constructor used for add, but called with true and request.Code as the last
            // two arguments, so the entity carries the code of the record to update.
            var documentType = new Domain.Entities.Store.DocumentType(request.Name, (int)request.StateInOut, request.IsDocumentable, request.IsInventoryEffectable,
                request.Summary, request.ParentCode, request.CorrespondentSubsidiaryAccountCode, request.ActualCostDetailAccountCode, request.ActualCostSubsidiaryAccountCode,
                request.InOutDetailAccountCode, request.InOutSubsidiaryAccountCode, request.InventoryDetailAccountCode, request.InventorySubsidiaryAccountCode,
                request.IsBaseCorrespondentChangable, request.IsOnlyConfirmedBaseFetchable, request.IsBaseRequire, request.BaseTypeCode, request.TaxPayersInvoiceTemplate,
                request.TaxPayersInvoiceType, true, request.Code);
            // Data is always true once UpdateAsync completes. Failures surface only as exceptions.
            await uow.DocumentTypeRepository.UpdateAsync(documentType);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("نوع سند با موفقیت ویرایش شد")
            };
        }

    }


    /// <summary>
    /// Rules from Include run together with the rules above, so the field rules and the in-use
    /// checks can all report failures in one response.
    /// </summary>
    public sealed class UpdateDocumentTypeCommandValidator : AbstractValidator<UpdateDocumentTypeCommand>
    {
        public UpdateDocumentTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد نوع سند وارد نشده است"));
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                // Loads only the single record being updated, unlike the delete validator, which
                // loads all types.
                var documentType = await unitOfWork.DocumentTypeRepository.GetAsync(c.Code);
                if (documentType is null)
                {
                    context.AddFailure(translate.GetValue("نوع سند وجود ندارد"));
                    return;
                }


                // When no warehouse document uses this type, every field may change and the
                // remaining checks are skipped.
                if (!await unitOfWork.WareHouseDocumentRepository.HasLinkDocumentTypeAsync(c.Code)) return;
                // With linked documents, changing any of the parent code, in/out state,
                // documentable flag or inventory-effect flag adds one failure each. For example,
                // changing only the name passes, while changing both flags adds two messages.
                if (c.ParentCode != documentType.ParentCode)
                {
                    context.AddFailure(string.Format( translate.Format_DocumentType_HasDocument_ChangeEquivalentCodeImpossible ,c.Name));
                }
                if (c.StateInOut != documentType.StateInOut)
                {
                    context.AddFailure(string.Format( translate.Format_DocumentType_HasDocument_ChangeEntryAndExitTypeStatusImpossible, c.Name));
                }
                if (c.IsDocumentable != documentType.IsDocumentable)
                {
                    context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeSubmitDocumentStatusImpossible, c.Name));
                }
                if (c.IsInventoryEffectable != documentType.IsInventoryEffectable)
                {
                    context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeInventoryEffectiveStateImpossible, c.Name));
                }
            });
            // Adds the shared name, summary and parent code rules to this validator.
            Include(new DocumentTypeCommandValidator(translate, unitOfWorkContext));
        }
    }

}
