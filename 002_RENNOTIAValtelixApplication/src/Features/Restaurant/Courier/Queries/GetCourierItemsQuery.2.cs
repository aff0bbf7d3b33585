using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;
internal sealed partial class GetCourierItemsQueryHandler : IRequestHandler<GetCourierItemsQuery, BaseCommandResponse<ResultSet<CourierItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetCourierItemsQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }
}
