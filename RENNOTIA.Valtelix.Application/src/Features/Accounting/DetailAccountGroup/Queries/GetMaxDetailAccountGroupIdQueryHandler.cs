/*
 * Asks the repository for the highest group Id under a level. Handle maps the level to a fixed
 * three-digit group code and passes it to GetMaxIdAsync, then returns the resulting string
 * unchanged in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries
{
    public class GetMaxDetailAccountGroupIdQuery : IRequest<BaseCommandResponse<string>>
    {
        public DetailAccountLevel Level { get; set; }
    }

    internal sealed class GetMaxDetailAccountGroupIdQueryHandler : IRequestHandler<GetMaxDetailAccountGroupIdQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetMaxDetailAccountGroupIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<string>> Handle(GetMaxDetailAccountGroupIdQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Stays 0 for any level other than Project, CostCenter and HumanResource, because the
            // switch has no default. In that case GetMaxIdAsync receives 0.
            int groupCode = 0;

            // Each listed level maps to its own prefix: for example, CostCenter gives 991, and
            // that number is what the repository receives.
            switch (request.Level)
            {
                case DetailAccountLevel.Project:
                    groupCode = 992;
                    break;
                case DetailAccountLevel.CostCenter:
                    groupCode = 991;
                    break;
                case DetailAccountLevel.HumanResource:
                    groupCode = 990;
                    break;
            }

            // The result is passed through as text, so any padding or formatting comes from
            // GetMaxIdAsync.
            var result = await unitOfWork.DetailAccountGroupRepository.GetMaxIdAsync(groupCode);

            return new BaseCommandResponse<string>
            {
                Data = result
            };
        }
    }
}
