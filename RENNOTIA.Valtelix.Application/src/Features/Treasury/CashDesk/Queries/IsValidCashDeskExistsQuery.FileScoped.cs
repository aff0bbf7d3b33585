/*
 * Answers whether a user has a valid cash desk in a named database. Admins get true at once. For
 * other users, the handler returns the result of IsValidEntityExistsAsync for the user code and
 * database name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries;

public class IsValidCashDeskExistsQuery : IRequest<BaseCommandResponse<bool>>
{
    public int UserCode { get; set; }

    public bool IsAdmin { get; set; }

    public string DatabaseName { get; set; }
}

internal sealed class IsValidCashDeskExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsValidCashDeskExistsQuery, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsValidCashDeskExistsQuery request, CancellationToken cancellationToken)
    {
        // The admin path returns before any unit of work is fetched, so UserCode and DatabaseName
        // are ignored there.
        if (request.IsAdmin)
            return new BaseCommandResponse<bool> { Data = true };

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.CashDeskRepository.IsValidEntityExistsAsync(request.UserCode, request.DatabaseName);

        return new BaseCommandResponse<bool>
        {
            Data = result
        };
    }
}
