/*
 * Defines an update request that carries the DigitalMenuLinkDto fields and expects an int-valued
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands
{
    public class UpdateDigitalMenuLinkCommandQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<int>>
    {
    }
}
