/*
 * Validates create requests only through the included DocumentTypeCommandValidator rules for name,
 * summary and parent code, with nothing specific to creation.
 */
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public sealed class CreateDocumentTypeCommandValidator : AbstractValidator<CreateDocumentTypeCommand>
{
    public CreateDocumentTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new DocumentTypeCommandValidator(translate, unitOfWorkContext));
    } 
}
