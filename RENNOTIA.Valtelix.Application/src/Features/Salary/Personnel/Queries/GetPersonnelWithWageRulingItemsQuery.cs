/*
 * Paged combo-item query for personnel. It can be narrowed by optional workshop, service location
 * and treaty row codes, and it takes a non-nullable YearMonth that is 0 when unset.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

public class GetPersonnelWithWageRulingItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<PersonnelItemDto>>>
{
  public long? WorkshopCode { get; set; }
  public long? ServiceLocationCode { get; set; }
  public long? TreatyRowCode { get; set; }
  public int YearMonth { get; set; }
}
