/*
 * Query message that asks for a single ordering record by its invoice serial within one fiscal
 * year.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetOrderingByInvoiceSerialQuery : IRequest<BaseCommandResponse<OrderingDto>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}
