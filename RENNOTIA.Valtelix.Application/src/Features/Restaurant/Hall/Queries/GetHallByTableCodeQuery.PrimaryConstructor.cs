/*
 * Finds the code of the hall that holds a given table and returns it in a response, using the
 * current unit of work's hall repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    public class GetHallByTableCodeQuery : IRequest<BaseCommandResponse<short>>
    {
        /// <summary>
        /// Non-nullable, so an unset table code reaches the repository as 0.
        /// </summary>
        public short TableCode { get; set; }
    }

    internal sealed class GetHallByTableCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetHallByTableCodeQuery, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<short>> Handle(GetHallByTableCodeQuery request, System.Threading.CancellationToken cancellationToken)
        {
            // Whatever short the repository returns, including for an unknown table, becomes Data
            // unchanged.
            var code = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetCodeByTableCodeAsync(request.TableCode);
            return new BaseCommandResponse<short> { Data = code };
        }
    }
}
