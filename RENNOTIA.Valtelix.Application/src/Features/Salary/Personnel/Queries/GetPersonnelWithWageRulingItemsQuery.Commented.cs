/*
 * Paged personnel picker query. It adds a year-month and optional workshop, service location and
 * treaty row filters to the paging and search fields of PagingComboItemParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.Infrastructure;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

public class GetPersonnelWithWageRulingItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<PersonnelItemDto>>>
{
    public long? WorkshopCode { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? TreatyRowCode { get; set; }
    /// <summary>
    /// Not nullable, so a request that omits it carries 0.
    /// </summary>
    public int YearMonth { get; set; }
}
