/*
 * Command that carries the Code of the product label print template to delete.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;

public class DeleteProductLabelPrintTemplateCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
