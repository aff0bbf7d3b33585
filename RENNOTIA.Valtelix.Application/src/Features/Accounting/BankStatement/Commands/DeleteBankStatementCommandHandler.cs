/*
 * Deletes a bank statement by its Code. The validator requires a nonempty Code and refuses the
 * deletion while the statement still has items. The handler then passes the Code straight to the
 * repository and returns a translated success message.
 */
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{
    public class DeleteBankStatementCommand : IRequest<BaseCommandResponse<bool>>
    {



        public long Code { get; set; }

    }
    sealed class DeleteBankStatementCommandHandler : IRequestHandler<DeleteBankStatementCommand, BaseCommandResponse<bool>>
    {


        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;



        public DeleteBankStatementCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }



        public async Task<BaseCommandResponse<bool>> Handle(DeleteBankStatementCommand request, CancellationToken cancellationToken)
        {

        

            // The repository receives the Code exactly as it was sent. The response sets only
            // Message and leaves Data unassigned.
            await _unitOfWorkContext.GetUnitOfWork().BankStatementRepository.DeleteAsync(request.Code);
            return new() { Message = _translate.DeleteBankConflictWasSuccessful, };
        }

    }


    public sealed class DeleteBankStatementCommandValidator : AbstractValidator<DeleteBankStatementCommand>
    {

        public DeleteBankStatementCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Code is a long, so NotEmpty rejects its default value, and a Code of 0 fails here.
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.BankConflictCodeNotEnteredCorrectly);

            RuleFor(c => c)
                .CustomAsync(async (c, context, token) =>
                {

                    // Any item under the statement blocks the deletion. What counts as an item is
                    // decided inside the repository's HasItem.
                    if (await unitOfWork.BankStatementRepository.HasItem(c.Code ))
                    {
                        context.AddFailure(translate.SelectedRecordHasBankTurnover_DeleteImpossible);
                        return;


                    }
                });

        }

    }

}
