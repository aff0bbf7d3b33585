/*
 * Parameterless request for the highest formula serial the repository reports.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetMaxFormulaSerialQuery : IRequest<BaseCommandResponse<long>>
{

}
