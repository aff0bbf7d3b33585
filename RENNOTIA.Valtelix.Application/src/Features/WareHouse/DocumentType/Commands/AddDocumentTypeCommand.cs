/*
 * Creates a new document type from the shared document type command fields. The handler builds a
 * store DocumentType entity from those fields, inserts it through the current unit of work's
 * repository, and replies with true and a translated success message.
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
    /// <summary>
    /// All input fields are inherited from DocumentTypeCommandDto. No code is taken, because a new
    /// type has none yet.
    /// </summary>
    public class AddDocumentTypeCommand : DocumentTypeCommandDto, IRequest<BaseCommandResponse<bool>>
    {
    }



    internal sealed class AddDocumentTypeCommandHandler : IRequestHandler<AddDocumentTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public AddDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(AddDocumentTypeCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // StateInOut is cast to int for the entity. The final argument is null here, whereas
            // the update handler passes true and the existing code, so this call builds an entity
            // with no code set.
            var documentType = new Domain.Entities.Store.DocumentType(request.Name, (int)request.StateInOut, request.IsDocumentable, request.IsInventoryEffectable,
                request.Summary, request.ParentCode, request.CorrespondentSubsidiaryAccountCode, request.ActualCostDetailAccountCode, request.ActualCostSubsidiaryAccountCode,
                request.InOutDetailAccountCode, request.InOutSubsidiaryAccountCode, request.InventoryDetailAccountCode, request.InventorySubsidiaryAccountCode,
                request.IsBaseCorrespondentChangable, request.IsOnlyConfirmedBaseFetchable, request.IsBaseRequire, request.BaseTypeCode, request.TaxPayersInvoiceTemplate,
                request.TaxPayersInvoiceType, null);
            // The response reports success once InsertAsync returns; no save or commit is called in
            // this handler.
            await uow.DocumentTypeRepository.InsertAsync(documentType);
            // Data is always true when InsertAsync completes. A failure reaches the caller only as
            // an exception thrown by the insert.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("نوع سند با موفقیت افزوده شد")
            };
        }

    }


}
