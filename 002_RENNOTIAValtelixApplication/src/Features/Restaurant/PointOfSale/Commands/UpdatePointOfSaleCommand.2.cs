using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands;
public class UpdatePointOfSaleCommand : PointOfSaleParamDto, IRequest<BaseCommandResponse<bool>>
{
    #region props

    public short Code { get; set; }


    #endregion
}
