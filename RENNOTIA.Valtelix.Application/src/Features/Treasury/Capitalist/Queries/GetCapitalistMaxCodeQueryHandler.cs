/*
 * Reads the value from CapitalistRepository.GetMaxCodeAsync and returns it as the response data
 * with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

internal sealed class GetCapitalistMaxCodeQueryHandler : IRequestHandler<GetCapitalistMaxCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<long>> Handle(GetCapitalistMaxCodeQuery request, CancellationToken cancellationToken)
    {
        // The value is returned as read, with no increment or other adjustment here.
        var maxCode = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistRepository.GetMaxCodeAsync();

        return new BaseCommandResponse<long>
        {
            Data = maxCode
        };
    }
}
