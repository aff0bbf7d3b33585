/*
 * Query for product label print templates as code-name items, using the search and selection
 * parameters it inherits.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries;

public class GetProductLabelPrintTemplateItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
