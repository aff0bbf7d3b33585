/*
 * Updates a product label print template. The command extends ProductLabelPrintTemplateParamDto
 * with an int Code. The handler builds a ProductLabelPrintTemplate entity by hand from the request
 * fields and passes it to UpdateAsync. It then reports true with a translated message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;
/// <summary>
/// Code is an int here, while the layout fields are inherited from the param DTO.
/// </summary>
public class UpdateProductLabelPrintTemplateCommand : ProductLabelPrintTemplateParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
internal sealed class UpdateProductLabelPrintTemplateCommandHandler : IRequestHandler<UpdateProductLabelPrintTemplateCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    public UpdateProductLabelPrintTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        // The arguments are positional. Their order must match the entity constructor's
        // parameters, because swapped margins of the same type would compile without error. Code
        // goes last, and the ! on Name only silences the nullable warning, without checking the
        // value.
        var param = new Domain.Entities.Store.ProductLabelPrintTemplate(
            request.Name!,
            request.PaperWidth,
            request.MarginTop,
            request.MarginLeft,
            request.MarginBottom,
            request.MarginRight,
            request.LabelWidth,
            request.LabelHeight,
            request.StandardCode,
            request.PaperTypeCode,
            request.LabelMarginTop,
            request.LabelMarginRight,
            request.Type,
            request.Code
        );


        await unitOfWork.ProductLabelPrintTemplateRepository.UpdateAsync(param);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("الگوی چاپ با موفقیت ویرایش شد")
        };
    }
}
