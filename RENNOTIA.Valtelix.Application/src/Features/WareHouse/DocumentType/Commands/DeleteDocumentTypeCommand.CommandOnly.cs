/*
 * Delete request that names the target document type by its integer code.
 */
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public class DeleteDocumentTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
