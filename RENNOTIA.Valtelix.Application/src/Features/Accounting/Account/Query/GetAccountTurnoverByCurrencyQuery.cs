/*
 * Lists account balances grouped by currency, as returned by the document repository for two
 * optional flags. Each row is then decorated in place with a running index and a readable closing
 * summary before the same result set is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query
{
	public class GetAccountTurnoverByCurrencyQuery : FilterModel, IRequest<
	BaseCommandResponse<ResultSet<AccountTurnoverByCurrencyDto>>>
	{
		public bool? IsProfitLossEffectable { get; set; }
		public bool? HasBalance { get; set; }
	}

	internal sealed class
		GetAccountTurnoverByCurrencyQueryHandler(
			IUnitOfWorkContext unitOfWorkContext,
			ITokenHelper tokenHelper,
			ITranslate translate)
		: IRequestHandler<GetAccountTurnoverByCurrencyQuery,
			BaseCommandResponse<ResultSet<AccountTurnoverByCurrencyDto>>>
	{
		private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
		private readonly ITokenHelper _tokenHelper = tokenHelper;
		private readonly ITranslate _translate=translate;

		public async Task<BaseCommandResponse<ResultSet<AccountTurnoverByCurrencyDto>>> Handle(
		GetAccountTurnoverByCurrencyQuery request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

			var result = await unitOfWork.DocumentRepository
				.GetAccountTurnoverByCurrencyAsync(request.IsProfitLossEffectable,request.HasBalance);
			
			// Numbering starts at 1 on every call and follows the order in which the repository
			// returned the rows.
			var index = 1;
			foreach(var item in result.Result)
			{
				item.Index = index;
				// The summary is the translated prefix, then the subsidiary name, then the detail,
				// project and cost center names, each added with a leading space only when
				// non-empty. For example, names Cash, empty, P1 and C2 give the prefix followed by
				// " Cash P1 C2".
				item.Summary = _translate.ForClosingAccount + " " + item.SubsidiaryAccountName + 
					(TextExtensions.IsNotEmpty(item.DetailAccountName)? " " + item.DetailAccountName : "" ) +
					(TextExtensions.IsNotEmpty(item.ProjectAccountName) ? " " + item.ProjectAccountName : "") +
					(TextExtensions.IsNotEmpty(item.CostCenterAccountName) ? " " + item.CostCenterAccountName : "");
				index++;
			}
			return new BaseCommandResponse<ResultSet<AccountTurnoverByCurrencyDto>>()
			{
				Data = result
			};
		}
	}
}
