/*
 * Fetches the last certained warehouse document from the repository, optionally limited by an end
 * date and a set of document type codes, and fills in two display dates. Both filters go to the
 * repository unchanged. When no document comes back, Data is null and no error is raised.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries
{
	public class GetLastCertainedDocumentQuery : IRequest<BaseCommandResponse<LastCertainedWareHouseDocumentDto>>
	{
		public DateTime? ToDate { get; set; }
		public IEnumerable<int>? DocumentTypeCodes { get; set; }
	}

	internal sealed class GetLastCertainedDocumentQueryHandler : IRequestHandler<GetLastCertainedDocumentQuery, BaseCommandResponse<LastCertainedWareHouseDocumentDto>>
	{
		private readonly IUnitOfWorkContext unitOfWorkContext;

		public GetLastCertainedDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
		{
			this.unitOfWorkContext = unitOfWorkContext;
		}

        public async Task<BaseCommandResponse<LastCertainedWareHouseDocumentDto>> Handle(GetLastCertainedDocumentQuery request, CancellationToken cancellationToken)
		{
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();

			var data = await unitOfWork.WareHouseDocumentRepository.GetLastCertainedDocumentAsync(request.ToDate, request.DocumentTypeCodes);

			if (data != null)
			{
				data.DateLocal = data.Date.GetSystemDate();
				// The sortable date is the day after the document date, so a document dated the
				// 10th yields the 11th, converted through GetSystemDate like DateLocal.
				data.SortableDateLocal = data.Date.AddDays(1).GetSystemDate();
			}

			return new BaseCommandResponse<LastCertainedWareHouseDocumentDto>
			{
				Data = data
			};
		}
	}
}
