/*
 * A query for the rows of one factor. The handler passes the serial and fiscal year unchanged to
 * the repository's GetItemsAsync and turns the result into a list, with no filtering or further
 * shaping.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries
{
    public class GetRizFactorQuery : IRequest<BaseCommandResponse<List<FactorItemDto>>>
    {
        public long Serial { get; set; }
        public short FiscalYear { get; set; }
    }
    internal sealed class GetRizFactorQueryHandler : IRequestHandler<GetRizFactorQuery, BaseCommandResponse<List<FactorItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetRizFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<List<FactorItemDto>>> Handle(GetRizFactorQuery request, CancellationToken cancellationToken)
        {
            // No existence check is made on the factor, so an unknown serial yields whatever rows
            // the repository returns for it.
            var data = await _unitOfWorkContext.GetUnitOfWork()
                .BaseFactorRepository.GetItemsAsync(request.Serial, request.FiscalYear);

            return new BaseCommandResponse<List<FactorItemDto>>
            {
                Data = data.ToList()
            };
        }
    }
}
