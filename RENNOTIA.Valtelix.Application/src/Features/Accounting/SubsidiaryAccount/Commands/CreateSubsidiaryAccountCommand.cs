/*
 * Creates a subsidiary account from a command. The handler turns the nature enum and the
 * inactivation year into the constructor's numeric and flag arguments, builds the aggregate and
 * attaches any detail-account-group codes. It then inserts the aggregate through the current unit
 * of work's repository, writes a log entry, and returns the account's code with a translated
 * success message. The insert and the log call go through the same unit of work instance.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{
    /// <summary>
    /// Input for the create; the text fields, the nature, the inactivation year and the group list
    /// may all be null.
    /// </summary>
    public class CreateSubsidiaryAccountCommand : IRequest<BaseCommandResponse<long>>
    {
        public long Code { get; set; }
        public long LedgerAccountCode { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public Application.Enums.AccountNature? AccountNature { get; set; }
        public long? InactivateYear { get; set; }
         
        /// <summary>
        /// A null list means no groups are linked; every code in the list, duplicates included, is
        /// handed to the entity one at a time.
        /// </summary>
        public List<long>? DetailAccountGroupCodes { get; set; }

    }
    internal sealed class CreateSubsidiaryAccountCommandHandler : IRequestHandler<CreateSubsidiaryAccountCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public CreateSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }
        public async Task<BaseCommandResponse<long>> Handle(CreateSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            // Taken once, so the insert and the log entry share one unit of work.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A missing nature becomes -1. The flag is true when InactivateYear is null or not
            // positive, since null maps to -1: null or 0 gives true, 5 gives false.
            var entity = new Domain.Entities.Accounting.SubsidiaryAccountAggregate.SubsidiaryAccount(request.Code, request.Name, request.LatinName,
                (request.AccountNature).ToInt(-1), request.InactivateYear,
                (request.InactivateYear.ToLong(-1) <= 0), request.LedgerAccountCode);
       

            // A null list and an empty list both leave the new account without detail-account
            // groups.
            if (request.DetailAccountGroupCodes != null)
            {
                foreach (var groupCode in request.DetailAccountGroupCodes)
                {
                    entity.AddDetailAccountGroup(groupCode);
                }
            }
             
            // The insert comes before the log entry, which reads entity.Code and converts it to a
            // string for its key.
            await unitOfWork.SubsidiaryAccountRepository.InsertAsync(entity);
           
            // The log entry pairs a translated action text with the operation tag "Ins" and the
            // account code as a string.
            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("ایجاد حساب معین جدید"), "Ins", entity.Code.ToString());
            // Data is the entity's code; string.Format fills {0} with request.Name, and a null
            // Name prints as empty text.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت ثبت شد"), request.Name)
            };
        }
    }
}
