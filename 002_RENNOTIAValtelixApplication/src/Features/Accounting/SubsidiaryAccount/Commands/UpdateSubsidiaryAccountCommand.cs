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
    /// Carries the editable fields of an account. Unlike create it has no ledger account code, so
    /// the entity is built without one.
    /// </summary>
    public class UpdateSubsidiaryAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public Application.Enums.AccountNature? AccountNature { get; set; }
        public long? InactivateYear { get; set; }
         
        public List<long>? DetailAccountGroupCodes { get; set; }
    }
    internal sealed class UpdateSubsidiaryAccountCommandHandler : IRequestHandler<UpdateSubsidiaryAccountCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public UpdateSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Same rules as create: nature is -1 when absent, and the flag is true when
            // InactivateYear is null or at most zero. The entity is built from the request, not
            // loaded, so fields left out of the request arrive as null.
            var entity = new Domain.Entities.Accounting.SubsidiaryAccountAggregate.SubsidiaryAccount(request.Code, (string)request.Name, request.LatinName, (request.AccountNature).ToInt(-1),
                 request.InactivateYear, (request.InactivateYear.ToLong(-1) <= 0));
          
            // A null list and an empty list both leave the entity with no groups before
            // UpdateAsync.
            if (request.DetailAccountGroupCodes != null)
            {
                foreach (var groupCode in request.DetailAccountGroupCodes)
                {
                    entity.AddDetailAccountGroup(groupCode);
                }
            }
            // The Edit log entry follows the update, so a throwing update writes no log.
            await unitOfWork.SubsidiaryAccountRepository.UpdateAsync(entity);
            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("ویرایش حساب معین"), "Edit", request.Code.ToString());
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت ویرایش شد"), request.Name)
            };
        }
    }
}
