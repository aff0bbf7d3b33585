/*
 * Paged request for auto-print report records. It declares no members and relies on FilterModel
 * for Filter, Sort and PageNo.
 */
using MediatR; 
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Models; 
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Queries;
 
 
public class GetAllAutoPrintReportsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AutoPrintReportsDto>>> 
{
 
}
