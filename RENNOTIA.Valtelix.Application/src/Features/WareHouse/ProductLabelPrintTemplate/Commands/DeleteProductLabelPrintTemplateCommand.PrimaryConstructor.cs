/*
 * Deletes a label print template by Code through the repository and returns true with a translated
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands
{
    public class DeleteProductLabelPrintTemplateCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class DeleteProductLabelPrintTemplateCommandHandler
        (IUnitOfWorkContext unitOfWorkContext, ITranslate translate) :
        IRequestHandler<DeleteProductLabelPrintTemplateCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(DeleteProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Data is set to true whenever DeleteAsync returns without throwing; this handler
            // makes no separate existence check.
            await unitOfWork.ProductLabelPrintTemplateRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("الگوی چاپ با موفقیت حذف شد")
            };
        }
    }
}
