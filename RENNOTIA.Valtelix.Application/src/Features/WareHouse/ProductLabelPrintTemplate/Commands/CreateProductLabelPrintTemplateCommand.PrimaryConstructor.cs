/*
 * Creates a product label print template. The command reuses ProductLabelPrintTemplateParamDto as
 * its payload. The handler copies each field into a new ProductLabelPrintTemplate entity, inserts
 * it, and returns the entity's Code with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands
{
    public class CreateProductLabelPrintTemplateCommand : ProductLabelPrintTemplateParamDto, IRequest<BaseCommandResponse<int>>
    {
    }

    /// <summary>
    /// The unit of work is taken from the context on each call, not held by the handler.
    /// </summary>
    internal sealed class CreateProductLabelPrintTemplateCommandHandler
        (IUnitOfWorkContext unitOfWorkContext, ITranslate translate) :
        IRequestHandler<CreateProductLabelPrintTemplateCommand, BaseCommandResponse<int>>
    {
        public async Task<BaseCommandResponse<int>> Handle(CreateProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            var entity = new Domain.Entities.Store.ProductLabelPrintTemplate(
                name: request.Name,
                paperWidth: request.PaperWidth,
                marginTop: request.MarginTop,
                marginLeft: request.MarginLeft,
                marginBottom: request.MarginBottom,
                marginRight: request.MarginRight,
                labelWidth: request.LabelWidth,
                labelHeight: request.LabelHeight,
                standardCode: request.StandardCode,
                paperTypeCode: request.PaperTypeCode,
                labelMarginTop: request.LabelMarginTop,
                labelMarginRight: request.LabelMarginRight,
                type: request.Type
            );

            // Data below reads entity.Code only after this insert has completed.
            await unitOfWork.ProductLabelPrintTemplateRepository.InsertAsync(entity);

            return new BaseCommandResponse<int>
            {
                Data = entity.Code,
                Message = translate.GetValue("الگوی چاپ با موفقیت ثبت شد"),
            };
        }
    }
}
