/*
 * Updates a bank statement from the request's code, start date and two account codes. The
 * validator adds a nonempty-Code rule on top of the shared BankStatementCommandValidator rules.
 * The handler builds a new BankStatement entity from the same four values and hands it to the
 * repository's UpdateAsync.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{

    sealed class UpdateBankStatementCommandHandler : IRequestHandler<UpdateBankStatementCommand, BaseCommandResponse<bool>>
    {


        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;



        public UpdateBankStatementCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }



        public  async Task<BaseCommandResponse<bool>> Handle(UpdateBankStatementCommand request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
           
                    // A new entity is built instead of loading the stored one, so these four
                    // request values are all the update receives. StartDateLocal is passed in
                    // unconverted.
                    var entity = new Domain.Entities.Accounting.BankStatement(request.Code,request.StartDateLocal,
                 request.BankDetailAccountCode,request.SubsidiaryAccountCode);

          
                    await unitOfWork.BankStatementRepository.UpdateAsync(entity);
                    return new() { Data = true, Message = _translate.EditBankConflictWasSuccessful};



        }





    }


    public sealed class UpdateBankStatementCommandValidator : AbstractValidator<UpdateBankStatementCommand>
    {


        public UpdateBankStatementCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
        RuleFor(c => c.Code).NotEmpty().WithMessage(  translate.BankConflictCodeNotEnteredCorrectly);


        // Include needs a validator for the command's own type or one of its bases.
        // UpdateBankStatementCommand must therefore be usable as a BankStatementParamDto for this
        // call to compile.
        Include(new BankStatementCommandValidator(unitOfWorkContext,  translate)); 


        }
    }


}
