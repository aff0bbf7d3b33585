/*
 * Create request that carries every shared document type field and returns the new Code.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public class CreateDocumentTypeCommand : DocumentTypeCommandDto, IRequest<BaseCommandResponse<long>>
{
}
