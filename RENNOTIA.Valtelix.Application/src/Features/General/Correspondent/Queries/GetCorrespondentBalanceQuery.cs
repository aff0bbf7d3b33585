/*
 * Requests one correspondent's decimal balance by Code and subsidiary account code, optionally
 * narrowed by cost center and project account codes.
 */
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentBalanceQuery : IRequest<Responses.BaseCommandResponse<decimal>>
    {
        public long Code { get; set; }
        public long SubsidiaryAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
    }
}
