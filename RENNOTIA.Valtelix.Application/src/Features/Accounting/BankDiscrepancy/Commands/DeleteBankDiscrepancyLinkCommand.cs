/*
 * Deletes bank discrepancy links by their codes. The validator fails a request that carries no
 * codes, and the handler hands the list to the bank statement repository and answers with a
 * translated success message. The handler makes no checks of its own, so any rule about which
 * codes may be deleted must live in the validator or the repository.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankDiscrepancy.Commands
{
    public class DeleteBankDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<long>? LinkCodes { get; set; }

    }
    /// <summary>
    /// Passes the whole list of link codes to the repository in one call.
    /// </summary>
    sealed class DeleteBankDiscrepancyLinkCommandHandler : IRequestHandler<DeleteBankDiscrepancyLinkCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteBankDiscrepancyLinkCommandHandler(IUnitOfWorkContext unitOfWorkContext
              , ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }



        public async Task<BaseCommandResponse<bool>> Handle(DeleteBankDiscrepancyLinkCommand request, CancellationToken cancellationToken)
        {

            // The cancellation token is not passed on. The handler returns Data true whenever this
            // call completes without throwing, even if some codes matched no link.
            await _unitOfWorkContext.GetUnitOfWork().BankStatementRepository.DeleteDiscrepancyLinkAsync(request.LinkCodes);
            return new() { Message = _translate.DeleteRelationtWasSuccessful, Data = true };


        }

    }

    /// <summary>
    /// Requires at least one link code; a null or empty list fails. Whether each code exists is not
    /// checked here.
    /// </summary>
    public sealed class DeleteBankDiscrepancyLinkCommandValidator : AbstractValidator<DeleteBankDiscrepancyLinkCommand>
    {

        public DeleteBankDiscrepancyLinkCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {


            // Duplicate codes pass this rule and reach the repository unchanged.
            RuleFor(c => c.LinkCodes).NotEmpty().WithMessage(translate.GetValue("کد رابطه وارد نشده"));


        }
    }
}
