/*
 * Validates a product delete request by its Id alone.
 */
using MediatR;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{

    public sealed class DeleteProductCommandValidator : AbstractValidator<DeleteProductCommand>
    {
        public DeleteProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Stop halts after the first failing check, so Contains never runs on a null or empty
            // Id; an Id such as "12" passes, while "-4" fails with UnableToDeleteFeature.
            RuleFor(p => p.Id).Cascade(CascadeMode.Stop)
                .NotEmpty().WithMessage(translate.ProductIdNotEntered)
                .Must(id => id.Contains('-') == false).WithMessage(translate.UnableToDeleteFeature);
        }
    }
}
