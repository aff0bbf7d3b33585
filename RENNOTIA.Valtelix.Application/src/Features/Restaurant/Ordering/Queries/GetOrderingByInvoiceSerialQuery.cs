/*
 * Describes a request for one ordering, looked up by invoice serial within a fiscal year and
 * answered with an OrderingDto in a standard response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using ValidationException = FluentValidation.ValidationException;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetOrderingByInvoiceSerialQuery : IRequest<BaseCommandResponse<OrderingDto>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}
