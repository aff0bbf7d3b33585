using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

/// <summary>
/// All fields come from CourierParamDto. A MaxUnsettledAmount of zero or less turns off the limit
/// check when orders are assigned to this courier.
/// </summary>
public class CreateCourierCommand : CourierParamDto, IRequest<BaseCommandResponse<short>>
{
}

internal sealed partial class CreateCourierCommandHandler : IRequestHandler<CreateCourierCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
}
