/*
 * Single-method use case that takes the selected-orders merge input and returns an Order
 * asynchronously, with cancellation.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;

public interface ISelectedOrdersChartForMergingUseCase
{
    Task<Order> HandleAsync(
        SelectedOrdersChartForMergingInput input,
        CancellationToken ct);
}
