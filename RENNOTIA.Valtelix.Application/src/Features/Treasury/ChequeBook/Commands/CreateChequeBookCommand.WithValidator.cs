/*
 * Defines the cheque book create request and its validator. The validator applies only the shared
 * ChequeBookCommandDtoValidator rules, so creation does no repository lookup.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class CreateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<long>> { }

public sealed class CreateChequeBookCommandValidator : AbstractValidator<CreateChequeBookCommand>
{
    public CreateChequeBookCommandValidator(ITranslate translate)
    {
        Include(new ChequeBookCommandDtoValidator(translate));
    }
}
