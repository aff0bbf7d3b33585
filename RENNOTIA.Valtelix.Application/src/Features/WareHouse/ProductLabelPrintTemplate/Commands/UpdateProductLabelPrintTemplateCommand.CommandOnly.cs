/*
 * Update request for a label print template: the shared parameter DTO plus the Code of the
 * template to change, answered with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands
{
    public class UpdateProductLabelPrintTemplateCommand : ProductLabelPrintTemplateParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }
}
