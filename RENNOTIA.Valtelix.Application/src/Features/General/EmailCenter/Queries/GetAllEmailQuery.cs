/*
 * Returns one page of email records. The handler passes the nullable IsSent flag and the inherited
 * Filter, Sort and PageNo to the email center repository unchanged, then wraps the result set as
 * the response data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Queries
{
    public class GetAllEmailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<EmailDto>>>
    {
        /// <summary>
        /// Adds a sent-state filter to the shared filter model; a null value is forwarded as null.
        /// </summary>
        public bool? IsSent { get; set; }
    }

    internal sealed class GetAllEmailQueryHandler
        : IRequestHandler<GetAllEmailQuery, BaseCommandResponse<ResultSet<EmailDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllEmailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<EmailDto>>> Handle(GetAllEmailQuery request, CancellationToken cancellationToken)
        {
            var emails = await _unitOfWorkContext.GetUnitOfWork().EmailCenterRepository.GetAllAsync(request.IsSent, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<EmailDto>>
            {
                Data = emails
            };
        }
    }
}
