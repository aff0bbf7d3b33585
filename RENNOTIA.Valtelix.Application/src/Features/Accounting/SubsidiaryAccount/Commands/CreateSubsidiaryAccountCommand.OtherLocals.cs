/*
 * Creates a subsidiary account from a MediatR command. The handler builds the domain entity,
 * attaches any detail-account-group codes, inserts the account through the unit of work's
 * repository, writes an "Ins" log entry and returns the account's code with a translated success
 * message. The entity must be fully populated before the insert, because it is passed to the
 * repository only once.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{
    /// <summary>
    /// The input for a new subsidiary account; DetailAccountGroupCodes is optional and may be null.
    /// </summary>
    public class CreateSubsidiaryAccountCommand : IRequest<BaseCommandResponse<long>>
    {
        public long Code { get; set; }
        public long LedgerAccountCode { get; set; }
        public string Name { get; set; }
        public string? LatinName { get; set; }
        /// <summary>
        /// Nullable; the handler converts it to an int with -1 as the fallback argument.
        /// </summary>
        public AccountNature? AccountNature { get; set; }
        /// <summary>
        /// Also used to derive the entity's boolean argument, as shown in Handle.
        /// </summary>
        public long? InactivateYear { get; set; }
        public List<long>? DetailAccountGroupCodes { get; set; }
    }

    internal sealed class CreateSubsidiaryAccountCommandHandler : IRequestHandler<CreateSubsidiaryAccountCommand, BaseCommandResponse<long>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;

        public CreateSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Returns Data set to the entity's Code, which comes from request.Code when the entity is
        /// constructed.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The seventh argument is true when InactivateYear converts to zero or less, with -1
            // passed as the fallback for a missing year. For example, 1402 gives false.
            global::RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate.SubsidiaryAccount account = new(
                    request.Code,
                    request.Name,
                    request.LatinName,
                    request.AccountNature.ToInt(-1), 
                    request.InactivateYear,
                    request.InactivateYear.ToLong(-1) <= 0,
                    request.LedgerAccountCode
            );
           
            // A null list is skipped, and an empty list adds nothing. Codes are passed to the
            // entity as given, duplicates included.
            if (request.DetailAccountGroupCodes != null)
            {
                foreach (var code in request.DetailAccountGroupCodes)
                {
                    account.AddDetailAccountGroup(code);
                }
            }
            // Insert happens before the log call, so the log is written only if the insert does
            // not throw.
            await unitOfWork.SubsidiaryAccountRepository.InsertAsync(account);

            // The log records the action key "Ins" and the account code as text.
            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("ایجاد حساب معین جدید"), "Ins", account.Code.ToString());

            // The message is filled with the requested name, not the code.
            return new BaseCommandResponse<long>() { Data = account.Code , Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت ثبت شد"), request.Name) };
        }
    }
}
