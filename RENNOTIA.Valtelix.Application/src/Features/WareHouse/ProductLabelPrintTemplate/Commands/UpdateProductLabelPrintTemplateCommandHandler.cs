/*
 * Updates a product label print template. The handler builds a new domain
 * ProductLabelPrintTemplate from the command's fields through its constructor, then hands it to
 * the template repository's UpdateAsync. It returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;

internal sealed class UpdateProductLabelPrintTemplateCommandHandler : IRequestHandler<UpdateProductLabelPrintTemplateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateProductLabelPrintTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        
        // The type is written with its namespace because, inside this namespace, the bare name
        // ProductLabelPrintTemplate resolves to the enclosing feature namespace. The arguments are
        // positional, so their order must match the constructor's parameters, with Code last;
        // otherwise values of the same type could be swapped without a compile error.
        var productLabelPrintTemplateDto=new Domain.Entities.Store.ProductLabelPrintTemplate(request.Name,request.PaperWidth,request.MarginTop,request.MarginLeft,request.MarginBottom,request.MarginRight,request.LabelWidth,request.LabelHeight,request.StandardCode,request.PaperTypeCode,request.LabelMarginTop,request.LabelMarginRight,request.Type,request.Code);

        await unitOfWork.ProductLabelPrintTemplateRepository.UpdateAsync(productLabelPrintTemplateDto);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("الگوی چاپ با موفقیت ویرایش شد")
        };
    }
}
