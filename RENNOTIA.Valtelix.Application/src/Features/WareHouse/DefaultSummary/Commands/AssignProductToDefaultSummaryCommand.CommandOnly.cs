/*
 * Carries a request to link a set of product codes, given as 64-bit codes, to the default summary
 * chosen by a short code, along with a general flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands
{
    public class AssignProductToDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
    {
        public bool IsGeneral { get; set; }
        public short DefaultSummaryCode { get; set; }
        public IEnumerable<long> ProductCodes { get; set; }
    }
}
