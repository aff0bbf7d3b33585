/*
 * Lists the rows the product repository's order count alarm lookup returns for the logged-in
 * user's current year. The request carries no fields. The handler reads the year from the token
 * helper's login info, converts it with ToShort, passes it to the repository and returns the
 * result set unchanged inside a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries
{
    public class GetAllProductReachedOrderCountAlarmQuery : IRequest<BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>>
    {
    }

    internal sealed class GetAllProductReachedOrderCountAlarmQueryHandler : IRequestHandler<GetAllProductReachedOrderCountAlarmQuery,
        BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllProductReachedOrderCountAlarmQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>> Handle(GetAllProductReachedOrderCountAlarmQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The year comes from the caller's login info, not the request, so users with
            // different current years get different lists from the same empty query.
            var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            var src = await unitOfWork.ProductRepository.GetAllProductReachedOrderCountAlarm(currentYear);
            return new BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>> { Data = src };
        }
    }
}
