/*
 * Creates a bank statement record from three request fields, inserts it through the unit of work's
 * repository and reports success with a translated message. The command carries no members of its
 * own, and the handler adds no checks before the insert.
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

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{
    /// <summary>
    /// Every field the handler reads comes from BankStatementParamDto, since this class adds none.
    /// </summary>
    public class CreateBankStatementCommand :  BankStatementParamDto, IRequest<BaseCommandResponse<bool>>
    {






    }

    /// <summary>
    /// Inserts a new reconciliation setup. The entity constructor takes no code, so the code must
    /// come from the repository or the database.
    /// </summary>
    sealed class CreateBankStatementCommandHandler : IRequestHandler<CreateBankStatementCommand, BaseCommandResponse<bool>>
    {


        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;



        public CreateBankStatementCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }



        /// <summary>
        /// Any exception from the constructor or the insert propagates, and then no success
        /// response is built.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(CreateBankStatementCommand request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


       
                    // Only StartDateLocal, BankDetailAccountCode and SubsidiaryAccountCode reach
                    // the entity, and any other DTO field is ignored here.
                    var entity = new Domain.Entities.Accounting.BankStatement( request.StartDateLocal,
                 request.BankDetailAccountCode, request.SubsidiaryAccountCode);

              




                    // The cancellation token is not passed to the insert.
                    await unitOfWork.BankStatementRepository.InsertAsync(entity);

                    // Data is true on every path that returns. The text comes from the
                    // InsertBankConflicRelationtWasSuccessful property.
                    return new() { Data = true, Message = _translate.InsertBankConflicRelationtWasSuccessful };
         





    }


  
    }


}
