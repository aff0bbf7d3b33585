/*
 * Lookup request for settlement type items. Search text and selected code come from
 * ComboItemParamDto, and the results are code-name pairs.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
public class GetSettlementTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
