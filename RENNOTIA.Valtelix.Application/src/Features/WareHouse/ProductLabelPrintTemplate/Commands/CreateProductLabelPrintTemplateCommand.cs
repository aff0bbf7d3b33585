using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;

/// <summary>
/// إنشاء قالب طباعة ملصق للمنتج
/// </summary>
public class CreateProductLabelPrintTemplateCommand : ProductLabelPrintTemplateParamDto, IRequest<BaseCommandResponse<int>>
{
}
