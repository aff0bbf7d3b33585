/*
 * Returns a page of account turnover rows. The handler converts the local date bounds to system
 * dates and passes them to the document repository together with the number range, fiscal year,
 * turnover flag and the inherited filter, sort and page number. The repository's result set is
 * returned as is.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query
{
	public class GetAccountTurnoverQuery : FilterModel, IRequest<
		BaseCommandResponse<ResultSet<AccountTurnoverDto>>>
	{
		public long? SubsidiaryAccountCode { get; set; }

		public string? States { get; set; }
		public string? FromDateLocal { get; set; }
		public string? ToDateLocal { get; set; }
		public long? FromNumber { get; set; }
		public long? ToNumber { get; set; }
		/// <summary>
		/// Unlike the action-footer variant this is nullable, and it is passed through unchanged,
		/// so null reaches the repository as null.
		/// </summary>
		public short? FiscalYear { get; set; }
		public bool HasTurnover { get; set; }
	}

	internal sealed class
		GetAccountTurnoverQueryHandler(
			IUnitOfWorkContext unitOfWorkContext)
		: IRequestHandler<GetAccountTurnoverQuery,
			BaseCommandResponse<ResultSet<AccountTurnoverDto>>>
	{
		private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

		public async Task<BaseCommandResponse<ResultSet<AccountTurnoverDto>>> Handle(
			GetAccountTurnoverQuery request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
			// Dates are converted before the repository call, so it receives system dates rather
			// than local strings.
			var fromDate = request.FromDateLocal.GetSystemDate();
			var toDate = request.ToDateLocal.GetSystemDate();

			var result = await unitOfWork.DocumentRepository
				.GetAccountTurnoverAsync(request.FiscalYear, request.SubsidiaryAccountCode, fromDate,
				toDate, request.FromNumber, request.ToNumber, request.HasTurnover,
				request.Filter, request.Sort, request.PageNo);
			return new BaseCommandResponse<ResultSet<AccountTurnoverDto>>()
			{
				Data = result
			};
		}
	}
}
