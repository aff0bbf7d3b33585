/*
 * Carries a combo-style lookup request for formula products, optionally limited to one store, and
 * expects a result set of FormulaProductDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetFormulaProductItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<FormulaProductDto>>>
{
    public long? StoreCode { get; set; }
}
