using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{
    /// <summary>
    /// Deletes a subsidiary account by code.
    /// </summary>
    public class DeleteSubsidiaryAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
    internal sealed class DeleteSubsidiaryAccountCommandHandler : IRequestHandler<DeleteSubsidiaryAccountCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public DeleteSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Deletion runs before the Del log entry, so a throwing delete writes no log. The
            // success message shows the code because this handler never has the name.
            await unitOfWork.SubsidiaryAccountRepository.DeleteAsync(request.Code);
          
            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("حذف حساب معین"), "Del", request.Code.ToString());
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت حذف شد"), request.Code)
            };
        }
    }
}
