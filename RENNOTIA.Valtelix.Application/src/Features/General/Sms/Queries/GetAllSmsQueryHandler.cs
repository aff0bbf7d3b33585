/*
 * Answers GetAllSmsQuery by passing its state, filter, sort and page number straight to the SMS
 * repository. It wraps the resulting ResultSet in a BaseCommandResponse with no message and no
 * extra checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Queries
{
    internal sealed class GetAllSmsQueryHandler : IRequestHandler<GetAllSmsQuery, BaseCommandResponse<ResultSet<SmsDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllSmsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<SmsDto>>> Handle(GetAllSmsQuery request, CancellationToken cancellationToken)
        {
            // The repository does all filtering and paging. The handler only forwards request
            // fields, and a null State is forwarded as null.
            var res = await _unitOfWorkContext.GetUnitOfWork().SmsRepository.GetAllAsync(request.State, request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<SmsDto>>() { Data = res };
        }
    }
}
