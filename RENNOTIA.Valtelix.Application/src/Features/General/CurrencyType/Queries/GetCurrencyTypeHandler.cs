/*
 * Looks up a single currency type: the handler asks the current unit of work's currency type
 * repository for the record matching the query's Code and returns it unchanged as Data, in a
 * response with no message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

internal sealed class GetCurrencyTypeHandler : IRequestHandler<GetCurrencyTypeQuery, BaseCommandResponse<CurrencyTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCurrencyTypeHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CurrencyTypeDto>> Handle(GetCurrencyTypeQuery request, CancellationToken cancellationToken)
    {
	    // A unit of work is fetched from the context on each call rather than kept in a field, and
	    // whatever GetAsync returns becomes Data without any null check.
	    var item = await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetAsync(request.Code);
		return new BaseCommandResponse<CurrencyTypeDto>
		{
			Data = item
		};
    }
}
