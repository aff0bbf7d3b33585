/*
 * Declares a class with no base type and no members, so it adds no validation rules.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Validators;

public class TaxPayersCancelInvoiceValidator
{
}
