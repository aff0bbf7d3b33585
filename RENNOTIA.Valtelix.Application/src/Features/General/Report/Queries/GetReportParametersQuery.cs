/*
 * Declares a MediatR query that names a report group with a non-nullable systemic flag (false by
 * default) and expects a sequence of ReportParameterDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.Report.Queries;

public class GetReportParametersQuery : IRequest<BaseCommandResponse<IEnumerable<ReportParameterDto>>>
{
    public string GroupName { get; set; }
    public bool IsSystemic { get; set; }
}
