/*
 * Carries the shared store fields plus the required Code of the store to change;
 * UpdateStoreValidator checks it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;

public class UpdateStoreCommand : StoreParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
