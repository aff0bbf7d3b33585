/*
 * Updates a treaty row by building a new entity from the command's Name, its Code and the resolved
 * insurance detail account Code, then passing that entity to the repository's UpdateAsync. The
 * stored row is not loaded first, so every value written comes from the request. On success Data
 * is true and the message is translated.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands
{
    public class UpdateTreatyRowCommand : TreatyRowParamDto, IRequest<BaseCommandResponse<bool>>
    {        
    }

    internal sealed class UpdateTreatyRowCommandHandler : IRequestHandler<UpdateTreatyRowCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateTreatyRowCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            long? insuranceAccountDetailCode = null;
            // If InsuranceDetailAccountId is missing, the entity passed to UpdateAsync gets a null
            // code. If an id is given, it is replaced by its detail account's Code, the same way
            // create does it.
            if (request.InsuranceDetailAccountId != null)
            {
                var detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(request.InsuranceDetailAccountId.Value);
                insuranceAccountDetailCode = detailAccount.Code;
            }


            var dto = new Domain.Entities.Salary.TreatyRow(request.Name, insuranceAccountDetailCode, request.Code);
            await unitOfWork.TreatyRowRepository.UpdateAsync(dto);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("ردیف پیمان با موفقیت ویرایش شد")
            };
        }
    }
}
