/*
 * Answers GetScaleQuery by reading one scale by code from the current unit of work and returning
 * it as the response data.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.Scale;
    using Responses;
    using MediatR;

    internal sealed class GetScaleQueryHandler : IRequestHandler<GetScaleQuery, BaseCommandResponse<ScaleDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetScaleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ScaleDto>> Handle(GetScaleQuery request, CancellationToken cancellationToken)
        {
            // The unit of work is taken from the context on each call. Nothing is written through
            // it.
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // No existence check is made; whatever the repository returns for an unknown code
            // becomes Data as is.
            var entity = await uow.ScaleRepository.GetAsync(request.Code);

            // The response carries only Data; no message is set on success.
            return new BaseCommandResponse<ScaleDto>() { Data = entity };
        }
    }
}
