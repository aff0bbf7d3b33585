using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Validators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Commands;

/// <summary>
/// All fields come from PosInvoiceParamDto; PosInvoiceValidator checks them on this command.
/// </summary>
public class CreatePosInvoiceCommand : PosInvoiceParamDto, IRequest<BaseCommandResponse<long>>
{
}
