/*
 * Answers a paged request for debit customers. The handler reads OrderingRepository from the
 * current unit of work and asks it for the customers that match the request's filter, sort and
 * page. It returns that ResultSet unchanged as the Data of a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAllDebitCustomersQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DebitCustomerDto>>>
    {
        public GetAllDebitCustomersQuery()
        {
        }
    }

    internal sealed class GetAllDebitCustomerHandler : IRequestHandler<GetAllDebitCustomersQuery,
        BaseCommandResponse<ResultSet<DebitCustomerDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllDebitCustomerHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<DebitCustomerDto>>> Handle(
            GetAllDebitCustomersQuery request, CancellationToken cancellationToken)
        {
            // Builds a new FilterModel from only Filter, Sort and PageNo rather than passing the
            // request itself, so the repository receives a plain FilterModel and not the query
            // type.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.
                GetAllDebitCustomersAsync(new FilterModel {Filter = request.Filter, Sort = request.Sort, PageNo = request.PageNo } );

            return new BaseCommandResponse<ResultSet<DebitCustomerDto>>
            {
                Data = result
            };
        }
    }
}
