/*
 * Delete-scale request that names the scale by its long Code and is answered with a bool.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;
public class DeleteScaleCommand:IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
