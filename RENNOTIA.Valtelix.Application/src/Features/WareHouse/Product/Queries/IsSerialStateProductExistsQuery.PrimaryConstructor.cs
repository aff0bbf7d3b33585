/*
 * Reports whether any product uses the serial tracking state, checked within the database named in
 * the request. The handler passes that name to the product repository and returns its answer
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class IsSerialStateProductExistsQuery : IRequest<BaseCommandResponse<bool>>
{
    public string DatabaseName { get; set; }
}

internal sealed class IsSerialStateProductExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsSerialStateProductExistsQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsSerialStateProductExistsQuery request, CancellationToken cancellationToken)
    {
        // The database name is passed on as given; the repository's boolean becomes Data and no
        // message is set.
        var isSerialStateExists = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.IsSerialStateExistsAsync(request.DatabaseName);

        return new BaseCommandResponse<bool>()
        {
            Data = isSerialStateExists
        };
    }
}
