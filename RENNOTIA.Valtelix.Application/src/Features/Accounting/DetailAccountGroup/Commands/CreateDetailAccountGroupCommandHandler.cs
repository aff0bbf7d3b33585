/*
 * Creates a detail account group from a command. Handle maps the requested level to a default
 * ledger account and builds the group's numeric code from that account and the Id. It then inserts
 * the entity, writes a log entry and returns the stored record, read back by its code. Every step
 * uses the one unit of work taken at the start of Handle. The log entry and the read-back both
 * rely on the insert having run first.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands
{
    public class CreateDetailAccountGroupCommand : IRequest<BaseCommandResponse<DetailAccountGroupDto>>
    {
        /// <summary>
        /// Id is text, so any leading zeros stay in place when it is appended to the account's
        /// digits; only the joined string is parsed into the code.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
        /// <summary>
        /// Level only picks the parent account in Handle; the entity never receives request.Level
        /// itself.
        /// </summary>
        public DetailAccountLevel Level { get; set; }
    }

    internal sealed class CreateDetailAccountGroupCommandHandler : IRequestHandler<CreateDetailAccountGroupCommand, BaseCommandResponse<DetailAccountGroupDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateDetailAccountGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<DetailAccountGroupDto>> Handle(CreateDetailAccountGroupCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // A level's groups stand under its own ledger account (the validator's prefixes), and
            // a group's code is that account's code followed by the Id: Id 004 of the detail level
            // gives 990004. The entity's Level is what the table keeps as the group's CodeKol.
            var levelAccount = request.Level switch
            {
                DetailAccountLevel.A => DetailAccountGroupDefaultAccounts.Clearing,
                DetailAccountLevel.S => DetailAccountGroupDefaultAccounts.SubsidiaryBalance,
                _ => DetailAccountGroupDefaultAccounts.DetailBalance
            };
            // Any level other than A or S, including an undefined enum value, falls to
            // DetailBalance above. The Level argument here is the account's integer cast to
            // DetailAccountLevel.
            var entity = new Domain.Entities.Accounting.DetailAccountGroup(
                (((int)levelAccount).ToString() + request.Id).ToLong(),
                request.Name,
                request.LatinName,
                (DetailAccountLevel)(int)levelAccount);

            await unitOfWork.DetailAccountGroupRepository.InsertAsync(entity);
            // The log is keyed by the code's text, so it must come after the entity is built and
            // inserted.
            await unitOfWork.DetailAccountGroupRepository.InsertLogAsync(_translate.GetValue("ایجاد حساب گروه تفصیل جدید"), "Ins", entity.Code.ToString());

            // Data is read back by code rather than mapped from the command, so the response
            // carries what the repository returns. Message fills {0} of the translated template
            // with the requested Name.
            return new BaseCommandResponse<DetailAccountGroupDto>
            {
                Data = await unitOfWork.DetailAccountGroupRepository.GetAsync(entity.Code),
                Message = string.Format(_translate.GetValue("گروه تفصیل {0} با موفقیت ثبت شد"), request.Name)
            };
        }
    }
}
