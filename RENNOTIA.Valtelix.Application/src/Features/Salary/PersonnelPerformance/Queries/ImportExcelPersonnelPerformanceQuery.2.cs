using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries;

public class ImportExcelPersonnelPerformanceQuery : IRequest<BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>>
{
    public byte[] File { get; set; }
}
