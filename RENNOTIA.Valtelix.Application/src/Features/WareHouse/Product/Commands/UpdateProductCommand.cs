/*
 * Sends the same fields as product creation as a MediatR request, together with the numeric code
 * of the product to change. Handling it yields a BaseCommandResponse<bool>.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Mapster;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums;
using Microsoft.AspNetCore.Hosting;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
public class UpdateProductCommand : ProductCommandDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Numeric key of the product to update, separate from the string Id inherited from
    /// ProductCommandDto.
    /// </summary>
    public long Code { get; set; }
    
}
