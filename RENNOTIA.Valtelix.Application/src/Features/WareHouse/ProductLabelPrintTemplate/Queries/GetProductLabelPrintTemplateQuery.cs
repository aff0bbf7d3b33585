/*
 * Query for one product label print template, chosen by Code and returned as a
 * ProductLabelPrintTemplateDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries;

public class GetProductLabelPrintTemplateQuery : IRequest<BaseCommandResponse<ProductLabelPrintTemplateDto>>
{
    public int Code { get; set; }
}
