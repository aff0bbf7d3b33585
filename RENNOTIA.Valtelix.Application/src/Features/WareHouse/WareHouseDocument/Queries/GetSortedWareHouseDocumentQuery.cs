/*
 * Pages through warehouse documents. The start number, from-date and document type codes inherited
 * from SortedWareHouseDocumentParamDto go to the repository, together with the free-text filter,
 * the sort and the page number. The repository returns a ResultSet, and each of its rows gets
 * DateLocal converted from Date before it is wrapped in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries
{
	public class GetSortedWareHouseDocumentQuery : SortedWareHouseDocumentParamDto, IRequest<BaseCommandResponse<ResultSet<SortedWareHouseDocument>>>
	{
		public string? Filter { get; set; }
		public string? Sort { get; set; }
        /// <summary>
        /// When the caller sets no page, -1 is used, and it is passed to the repository unchanged.
        /// </summary>
        public int PageNo { get; set; } = -1;
    }

	internal sealed class GetSortedWareHouseDocumentQueryHandler : IRequestHandler<GetSortedWareHouseDocumentQuery, BaseCommandResponse<ResultSet<SortedWareHouseDocument>>>
	{
		private readonly IUnitOfWorkContext unitOfWorkContext;

		public GetSortedWareHouseDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
		{
			this.unitOfWorkContext = unitOfWorkContext;
		}
		public async Task<BaseCommandResponse<ResultSet<SortedWareHouseDocument>>> Handle(GetSortedWareHouseDocumentQuery request, CancellationToken cancellationToken)
		{
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();

			var data = await unitOfWork.WareHouseDocumentRepository.GetSortedDocuments(request.StartNumber, request.FromDate, request.DocumentTypeCodes
				, request.Filter, request.Sort, request.PageNo);

			// Only the rows in Result are touched, and an empty Result passes through unchanged.
			foreach (var item in data.Result)
				item.DateLocal = item.Date.GetSystemDate();

			return new BaseCommandResponse<ResultSet<SortedWareHouseDocument>>
			{
				Data = data
			};
		}
	}
}
