/*
 * Loads a single currency type by Code from the repository of the current unit of work and returns
 * it as Data, with no further processing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetCurrencyTypeQuery : IRequest<BaseCommandResponse<CurrencyTypeDto>>
{
    public long Code { get; set; }
}

internal sealed class GetCurrencyTypeQueryHandler : IRequestHandler<GetCurrencyTypeQuery,
    BaseCommandResponse<CurrencyTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CurrencyTypeDto>> Handle(GetCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        // Code goes straight to GetAsync, even if it is zero, and its result becomes the response
        // data unchanged.
        CurrencyTypeDto currencyType =
            await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CurrencyTypeDto>()
        {
            Data = currencyType,
        };
    }
}
