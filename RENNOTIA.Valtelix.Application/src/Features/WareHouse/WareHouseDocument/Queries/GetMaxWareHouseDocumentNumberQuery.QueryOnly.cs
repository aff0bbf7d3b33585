/*
 * Declares only the request: one document type code goes in, and a long comes back in
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries
{
	public class GetMaxWareHouseDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
	{
		public int DocumentTypeCode { get; set; }
	}
}
