/*
 * Declares a request with no members of its own: every input comes from FactorParamDto, and the
 * reply is a list of DocumentItemCommandDto lines.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries
{
    public class CalculateFactorAccArticlesQuery : FactorParamDto, IRequest<BaseCommandResponse<IEnumerable<DocumentItemCommandDto>>>
    {
    }
}
