/*
 * MediatR request for a result set of formulas. It takes its filter fields from FilterModel and
 * adds two optional filters, product code and product property code. Both are nullable, so either
 * may be left unset.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllFormulaQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<FormulaDto>>>
{
    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}
