using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

/// <summary>
/// The request carries only a single document type code and expects a long back.
/// </summary>
public class GetMaxWareHouseDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
    public int DocumentTypeCode { get; set; }
}
