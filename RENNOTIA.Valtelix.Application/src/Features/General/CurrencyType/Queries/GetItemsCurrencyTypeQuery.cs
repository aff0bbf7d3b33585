/*
 * Serves combo-box style item lists of currency types. The query inherits Search and SelectedCode
 * from ComboItemParamDto, and the handler forwards both to the repository's GetItemsAsync and
 * returns its result set as Data.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public class GetItemsCurrencyTypeQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>
{
}

internal sealed class GetItemsCurrencyTypeQueryHandler : IRequestHandler<GetItemsCurrencyTypeQuery, BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetItemsCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>> Handle(GetItemsCurrencyTypeQuery request, CancellationToken cancellationToken)
	{
		// No sort is passed here, while the fiscal year items query also forwards Sort. Both
		// values go through without checks, so any handling of an empty search or an unknown code
		// is left to GetItemsAsync.
		var list = await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);
		
		return new BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>
		{
			Data = list
		};
	}
}
