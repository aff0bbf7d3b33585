/*
 * Delete request naming the factor serials to remove within one fiscal year, answered by a boolean
 * response that carries messages.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

public class DeleteFactorCommand:IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
    public short FiscalYear { get; set; }
}
