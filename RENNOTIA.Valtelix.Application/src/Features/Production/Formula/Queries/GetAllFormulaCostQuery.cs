/*
 * MediatR request that carries one formula serial and asks for a response wrapping a result set of
 * formula cost DTOs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllFormulaCostQuery : IRequest<BaseCommandResponse<ResultSet<FormulaCostDto>>>
{
    public long Serial { get; set; }
}
