/*
 * Carries a MediatR request that lists ordering codes to hand to one correspondent code, with a
 * re-assign flag, and answers with a boolean command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;


using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class AssignOrderingToCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> OrderingCodes { get; set; } = null!;
    public long CorrespondentCode { get; set; }

    public bool IsReAssing { get; set; }
}
