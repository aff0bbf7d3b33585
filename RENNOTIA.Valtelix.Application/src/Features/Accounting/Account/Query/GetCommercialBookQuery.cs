/*
 * Loads one commercial book by its code and copies its period, tracking number, description and
 * XlsData into a DTO for the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query
{
	public class GetCommercialBookQuery : IRequest<
		BaseCommandResponse<CommercialBookDto>>
	{
		public int Code { get; set; }
	}

	internal sealed class
		GetCommercialBookQueryHandler(
			IUnitOfWorkContext unitOfWorkContext)
		: IRequestHandler<GetCommercialBookQuery,
			BaseCommandResponse<CommercialBookDto>>
	{
		private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

		public async Task<BaseCommandResponse<CommercialBookDto>> Handle(
			GetCommercialBookQuery request, CancellationToken cancellationToken)
		{
			// The record is read without a null check, so a book must exist for the code or the
			// property reads below throw.
			var result = await _unitOfWorkContext.GetUnitOfWork()
				.CommercialBookRepository.GetAsync(request.Code);
			

			var data = new CommercialBookDto()
			{
				Code = request.Code,
				FromDate = result.FromDate,
				ToDate = result.ToDate,
				TrackingNo = result.TrackingNo,
				Description = result.Description,
				XlsData= result.XlsData
			};

			return new BaseCommandResponse<CommercialBookDto>()
			{
				Data = data
			};
		}
	}
}
