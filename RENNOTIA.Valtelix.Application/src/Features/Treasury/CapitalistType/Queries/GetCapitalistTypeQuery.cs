/*
 * Loads one Capitalist type by code and returns it as a code and name pair in a response, with no
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

/// <summary>
/// گرفتن نوع تنخواه دار
/// </summary>
public sealed class GetCapitalistTypeQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    /// <summary>
    /// کد نوع
    /// </summary>
    public long Code { set; get; }
}

internal sealed class GetCapitalistTypeQueryHandler : IRequestHandler<GetCapitalistTypeQuery, BaseCommandResponse<CodeNameModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetCapitalistTypeQuery request, CancellationToken cancellationToken)
    {
        // The value from GetAsync goes into Data unchecked, so an unknown code yields whatever the
        // repository returns, null included, rather than an error.
        CodeNameModel dto = await _unitOfWorkContext.GetUnitOfWork().CapitalistTypeRepository.GetAsync(request.Code);
        return new BaseCommandResponse<CodeNameModel>
        {
            Data = dto
        };
    }
}
