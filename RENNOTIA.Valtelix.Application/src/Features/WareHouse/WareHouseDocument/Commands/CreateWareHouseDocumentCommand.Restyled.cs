/*
 * Request to create a warehouse document from the fields of WareHouseDocumentParamDto; its handler
 * answers with a long.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

public class CreateWareHouseDocumentCommand : WareHouseDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
}
