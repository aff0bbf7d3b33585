/*
 * Fetches account turnover data for an action footer. It converts the request's local date strings
 * and passes every filter to the document repository in one call, then wraps the repository's DTO
 * in a response unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query
{
	public class GetAccountTurnoverActionQuery : ActionFooterModel, IRequest<
		BaseCommandResponse<AccountTurnoverActionDto>>
	{
		public long? SubsidiaryAccountCode { get; set; }
		public string? FromDateLocal { get; set; }
		public string? ToDateLocal { get; set; }
		public long? FromNumber { get; set; }
		public long? ToNumber { get; set; }
		/// <summary>
		/// This is non-nullable, so an omitted fiscal year reaches the repository as 0. HasTurnover
		/// likewise defaults to false.
		/// </summary>
		public short FiscalYear { get; set; }
		public bool HasTurnover { get; set; }
	}

	internal sealed class
		GetAccountTurnoverActionQueryHandler(
			IUnitOfWorkContext unitOfWorkContext)
		: IRequestHandler<GetAccountTurnoverActionQuery,
			BaseCommandResponse<AccountTurnoverActionDto>>
	{
		private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

		public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(
			GetAccountTurnoverActionQuery request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

			// Both bounds go through the Utils GetSystemDate extension, and the repository
			// receives the converted values rather than the local strings.
			var fromDate = request.FromDateLocal.GetSystemDate();
			var toDate = request.ToDateLocal.GetSystemDate();

			var result = await unitOfWork.DocumentRepository
				.GetAccountTurnoverActionAsync(request.ActionFooter,
					request.FiscalYear,
					request.SubsidiaryAccountCode,
					fromDate,
					toDate,
					request.FromNumber,
					request.ToNumber,
					request.HasTurnover,
					request.Filter);

			return new BaseCommandResponse<AccountTurnoverActionDto>()
			{
				Data = result
			};
		}
	}
}
