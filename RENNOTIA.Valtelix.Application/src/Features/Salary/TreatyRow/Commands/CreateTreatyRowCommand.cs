/*
 * Creates a treaty row from a MediatR command whose fields come from TreatyRowParamDto. If an
 * insurance detail account id is given, the handler loads that detail account and keeps its Code
 * instead of the id. Otherwise the code stays null. It then inserts the new entity and returns the
 * entity's Code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands
{
    public class CreateTreatyRowCommand : TreatyRowParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class CreateTreatyRowCommandHandler : IRequestHandler<CreateTreatyRowCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<long>> Handle(CreateTreatyRowCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            long? insuranceAccountDetailCode = null;
            // The entity stores the detail account's Code, so the id in the request has to be
            // resolved first. For example, id 12 for an account whose Code is 3005 stores 3005.
            if (request.InsuranceDetailAccountId != null)
            {
                var detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(request.InsuranceDetailAccountId.Value);
                insuranceAccountDetailCode = detailAccount.Code;
            }


            var entity = new Domain.Entities.Salary.TreatyRow(request.Name, insuranceAccountDetailCode, request.Code);

            await unitOfWork.TreatyRowRepository.InsertAsync(entity);

            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("ردیف پیمان با موفقیت ثبت شد")
            };
        }
    }
}
