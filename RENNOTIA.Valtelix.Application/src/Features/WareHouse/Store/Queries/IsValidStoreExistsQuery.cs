/*
 * Answers whether a user has a store available. Admin requests get true without touching the
 * database. For any other user, the store repository is asked via IsEntityExistsForUserAsync with
 * the user code and the named database, and its answer is returned as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;

public class IsValidStoreExistsQuery : IRequest<BaseCommandResponse<bool>>
{
    public int UserCode { get; set; }
    public bool IsAdmin { get; set; }
    public string DatabaseName { get; set; }
}


internal sealed class IsValidStoreExistsQueryHandler : IRequestHandler<IsValidStoreExistsQuery, BaseCommandResponse<bool>>
{
  private readonly IUnitOfWorkContext unitOfWorkContext;

  public IsValidStoreExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
  {
    this.unitOfWorkContext = unitOfWorkContext;
  }
  public async Task<BaseCommandResponse<bool>> Handle(IsValidStoreExistsQuery request, CancellationToken cancellationToken)
  {
    // For admins, UserCode and DatabaseName are not read at all.
    if (request.IsAdmin)
    {
        return new BaseCommandResponse<bool>() { Data = true };
    }

    var result = await unitOfWorkContext.GetUnitOfWork().StoreRepository.IsEntityExistsForUserAsync(request.UserCode, request.DatabaseName);

    return new BaseCommandResponse<bool>() { Data = result };
  }
}
