/*
 * Deletes a document type by code, guarded by a validator that blocks the delete when the type is
 * still in use. The validator loads every document type once and checks several conditions. It
 * rejects codes that are missing, types whose parent is warehouse transfer-in, types that serve as
 * another type's base, and types referenced by warehouse documents or value-added tax definitions.
 * The handler then deletes by code and returns true with a translated message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands
{


    public class DeleteDocumentTypeCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class DeleteDocumentTypeCommandHandler : IRequestHandler<DeleteDocumentTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteDocumentTypeCommand request, CancellationToken cancellationToken)
        {
            // The handler performs no existence check of its own and relies on the validator
            // having run first.
            await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("نوع سند با موفقیت حذف شد")
            };
        }
    }




    /// <summary>
    /// Every failure is added to the same context without stopping, so one request can report
    /// several reasons at once. For example, a type that is both a base type and used by documents
    /// yields two messages.
    /// </summary>
    public sealed class DeleteDocumentTypeCommandValidator : AbstractValidator<DeleteDocumentTypeCommand>
    {
        public DeleteDocumentTypeCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
        {
            var uow = unitOfWorkContext.GetUnitOfWork();
            // A code of zero or below fails here. The custom rule below still runs and adds "does
            // not exist" unless a type with that code exists.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد نوع سند وارد نشده است"));
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                // Loads all document types at once, so both the lookup and the base-type check
                // below run in memory against one list.
                var documentTypes = (await uow.DocumentTypeRepository.GetAllAsync()).Result;
                var documentType = documentTypes.FirstOrDefault(x => x.Code == c.Code);
                // Returns early so the later checks never dereference a missing type.
                if (documentType == null)
                {
                    context.AddFailure(translate.GetValue("نوع سند وجود ندارد"));
                    return;
                }
                // A type whose parent is warehouse transfer-in cannot be deleted and gets the
                // edit-impossible message.
                if (documentType.ParentCode == (int)Enums.WareHouse.DocumentTypeParent.WareHouseTransferIn)
                {
                    context.AddFailure(translate.DocumentType_EditImpossible);
                }
                if (documentTypes.Any(x => x.BaseTypeCode == c.Code))
                {
                    // Names only the first type that uses this one as its base, even if several
                    // do.
                    context.AddFailure(string.Format(translate.GetValue("نوع سند {0} مبنای نوع سند {1} است. امکان حذف وجود ندارد"), documentType.Name, documentTypes.First(x => x.BaseTypeCode == c.Code).Name));
                }
                // Checks for warehouse documents and value-added tax definitions separately, and
                // each link adds its own message carrying the code.
                if (await uow.WareHouseDocumentRepository.HasLinkDocumentTypeAsync(c.Code))
                {
                    context.AddFailure(string.Format(translate.Format_DocumentTypeCode_HasDocument_DeleteImpossible, c.Code));
                }
                if (await uow.ValueAddedTaxRepository.HasLinkDocumentTypeAsync(c.Code))
                {
                    context.AddFailure(string.Format(translate.Format_DocumentTypeCode_UsedInAddedValueDefinition_DeleteImpossible, c.Code));
                }
            });
        }
    }

}
