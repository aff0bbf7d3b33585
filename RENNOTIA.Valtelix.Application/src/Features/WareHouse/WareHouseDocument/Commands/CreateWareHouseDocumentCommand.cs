/*
 * A create request that adds no members of its own: its fields come from
 * WareHouseDocumentParamDto, and sending it returns a long in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands
{
    public class CreateWareHouseDocumentCommand : WareHouseDocumentParamDto, IRequest<Responses.BaseCommandResponse<long>>
    {
    }
}
