/*
 * Answers whether a user may work with cash desks. Admins get true at once, without touching the
 * repository. Everyone else is checked through IsValidEntityExistsAsync with their user code and
 * the database name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries
{
    public class IsValidCashDeskExistsQuery : IRequest<BaseCommandResponse<bool>>
    {
        public int UserCode { get; set; }
        public bool IsAdmin { get; set; }
        /// <summary>
        /// DatabaseName is used only on the non-admin path.
        /// </summary>
        public string DatabaseName { get; set; }
    }

 

    internal sealed class IsValidCashDeskExistsQueryHandler : IRequestHandler<IsValidCashDeskExistsQuery, BaseCommandResponse<bool>>
    {

        IUnitOfWorkContext _unitOfWorkContext;

        public IsValidCashDeskExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(IsValidCashDeskExistsQuery request, CancellationToken cancellationToken)
        {
            // The short-circuit means UserCode and DatabaseName are ignored for admins.
            if (request.IsAdmin)
            {
                return new BaseCommandResponse<bool>()
                {
                    Data = true
                };
            }
            return new BaseCommandResponse<bool>()
            {
                Data = await _unitOfWorkContext.GetUnitOfWork().CashDeskRepository.IsValidEntityExistsAsync(request.UserCode,request.DatabaseName),
            };
        }
    }
}
