/*
 * Reports customer club group growth. The request carries no parameters, and the handler returns
 * whatever list the club group query repository computes, wrapped in a success response with a
 * fixed message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupQuery.Queries
{
    public class GetCustomerClubGroupGrowthQuery : IRequest<BaseCommandResponse<List<CustomerGroupGrowthDto>>>
    {
    }

    /// <summary>
    ///  محاسبه تعداد اعضای جدید باشگاه اشتری
    /// </summary>
    internal sealed class GetCustomerClubGroupGrowthQueryHandler : IRequestHandler<GetCustomerClubGroupGrowthQuery, BaseCommandResponse<List<CustomerGroupGrowthDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetCustomerClubGroupGrowthQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<CustomerGroupGrowthDto>>> Handle(GetCustomerClubGroupGrowthQuery request, CancellationToken cancellationToken)
        {
            // Since the query passes nothing, any time window or grouping behind the growth
            // figures is chosen inside the repository.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupQueryRepository.GetCustomerGroupGrowth();
            return BaseCommandResponse<List<CustomerGroupGrowthDto>>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
