/*
 * Reports whether a serial-state product exists, for the database named in the request. The
 * product repository does the lookup, and its boolean answer comes back as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

using System;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries
{
    public class IsSerialStateProductExistsQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string DatabaseName { get; set; }
    }
    internal sealed class IsSerialStateProductExistsQueryHandler : IRequestHandler<IsSerialStateProductExistsQuery, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext;
        public IsSerialStateProductExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(IsSerialStateProductExistsQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // DatabaseName goes to IsSerialStateExistsAsync as given; this handler does no checks
            // or defaulting.
            var res = await unitOfWork.ProductRepository.IsSerialStateExistsAsync(request.DatabaseName);
            return new BaseCommandResponse<bool>() { Data = res };
        }
    }
}
