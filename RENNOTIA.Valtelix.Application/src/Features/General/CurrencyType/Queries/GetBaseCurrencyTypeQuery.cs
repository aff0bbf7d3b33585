/*
 * Fetches the base currency type by handing DatabaseName to the repository's GetBaseAsync and
 * returning the result as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public class GetBaseCurrencyTypeQuery : IRequest<BaseCommandResponse<CurrencyTypeDto>>
{
    /// <summary>
    /// Optional. UpdateCurrencyTypeValidator calls GetBaseAsync with null, so null is a value the
    /// repository already receives.
    /// </summary>
    public string? DatabaseName { get; set; }
}

internal sealed class GetBaseCurrencyTypeQueryHandler
    : IRequestHandler<GetBaseCurrencyTypeQuery, BaseCommandResponse<CurrencyTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBaseCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CurrencyTypeDto>> Handle(GetBaseCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        // The repository result becomes Data unchanged.
        CurrencyTypeDto currencyType =
            await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetBaseAsync(request.DatabaseName);

        return new BaseCommandResponse<CurrencyTypeDto>()
        {
            Data = currencyType,
        };
    }
}
