/*
 * Deletes a document type by code through the unit-of-work repository, then returns Data true and
 * a translated message once DeleteAsync completes. The handler itself checks nothing, so existence
 * and every reason to refuse a delete come only from DeleteDocumentTypeCommandValidator.
 */
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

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
        var uow = _unitOfWorkContext.GetUnitOfWork();
        await uow.DocumentTypeRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("نوع سند با موفقیت حذف شد")
        };
    }
}
