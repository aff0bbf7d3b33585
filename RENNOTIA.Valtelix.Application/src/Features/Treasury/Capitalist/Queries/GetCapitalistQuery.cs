/*
 * Loads a single Capitalist by its code and returns the repository's CapitalistDto in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetCapitalistQuery : IRequest<BaseCommandResponse<CapitalistDto>>
{
    /// <summary>
    /// Code of the record to load; it is not validated here, so zero reaches the repository
    /// unchanged.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetCapitalistQueryHandler : IRequestHandler<GetCapitalistQuery, BaseCommandResponse<CapitalistDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<CapitalistDto>> Handle(GetCapitalistQuery request, CancellationToken cancellationToken)
    {
        // The result is not checked, so whatever GetAsync returns for an unknown code, null
        // included, becomes Data with no error message.
        CapitalistDto dto = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository.GetAsync(request.Code);
        return new BaseCommandResponse<CapitalistDto>
        {
            Data = dto
        };
    }
}
