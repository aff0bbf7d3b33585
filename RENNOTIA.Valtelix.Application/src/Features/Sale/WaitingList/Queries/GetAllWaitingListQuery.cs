/*
 * Returns the waiting-list headers of one sale system, filtered by correspondent title and an
 * optional code. The handler reads the rows from the waiting-list repository of the current unit
 * of work. It then rounds each row's net price to the decimal count of the logged-in user's base
 * currency.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Queries
{

    public class GetAllWaitingListQuery : IRequest<BaseCommandResponse<ResultSet<WaitingListHeaderDto>>>
    {
        /// <summary>
        /// Declared as byte, so only sale system codes from 0 to 255 can be sent here, while the
        /// create command takes an int.
        /// </summary>
        public byte SaleSystemCode { get; set; }
        public string CorrespondentTitle { get; set; }
        public long? Code { get; set; }
    }


    internal sealed class GetAllWaitingListQueryHandler : IRequestHandler<GetAllWaitingListQuery, BaseCommandResponse<ResultSet<WaitingListHeaderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllWaitingListQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<WaitingListHeaderDto>>> Handle(GetAllWaitingListQuery request, CancellationToken cancellationToken)
        {
            var resultSet = await _unitOfWorkContext.GetUnitOfWork().WaitingListRepository.GetAllAsync(request.SaleSystemCode, request.CorrespondentTitle, request.Code);
            // Read once from the login info and applied to every row. For example, with 2 decimals
            // a net price of 12.3456 becomes 12.35.
            var decCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            foreach (var item in resultSet.Result)
            {
                item.NetPrice = Math.Round(item.NetPrice, decCount);
            }

            return new BaseCommandResponse<ResultSet<WaitingListHeaderDto>> { Data = resultSet };
        }
    }
}
