/*
 * A MediatR request that carries a treasury document and the system module issuing it, and expects
 * a command response wrapping a sequence of document item parameter DTOs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries
{
    public class CalculateTrsAccArticlesQuery : IRequest<BaseCommandResponse<IEnumerable<DocumentItemParamDto>>>
    {
        public TreasuryDocument Document { get; set; }
        public SystemModule IssuerSystem { get; set; }
    }
}
