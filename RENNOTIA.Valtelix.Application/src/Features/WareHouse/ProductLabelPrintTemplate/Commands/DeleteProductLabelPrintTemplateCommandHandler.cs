/*
 * Handles DeleteProductLabelPrintTemplateCommand by deleting the template with request.Code
 * through ProductLabelPrintTemplateRepository. It then returns Data true with a translated success
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;

internal sealed class DeleteProductLabelPrintTemplateCommandHandler : IRequestHandler<DeleteProductLabelPrintTemplateCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    public DeleteProductLabelPrintTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Data is true whenever this call completes without throwing. No validator in this
        // document checks the code first.
        await unitOfWork.ProductLabelPrintTemplateRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("الگوی چاپ با موفقیت حذف شد")
        };
    }
}
