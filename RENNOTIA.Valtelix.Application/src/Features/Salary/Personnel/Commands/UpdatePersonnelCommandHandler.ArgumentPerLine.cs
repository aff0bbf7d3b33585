/*
 * Handles an update-personnel request. It builds a fresh Personnel entity from the request fields
 * and the current system date, using the same constructor and argument order as the create
 * handler. It hands that entity to PersonnelRepository.UpdateAsync and returns true with a
 * translated message. No existing record is loaded first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class UpdatePersonnelCommandHandler : IRequestHandler<UpdatePersonnelCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public UpdatePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePersonnelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments are positional and must match the Personnel constructor order. The first is
        // the system date from DateTime.Now via GetSystemDate, and MaritalStatus and Gender are
        // cast to byte.
        var entity = new Domain.Entities.Salary.Personnel(
        DateTime.Now.GetSystemDate(),
  request.BirthPlace,

   request.BirthCertificatePlace,

   request.BirthCertificateNumber,

   request.FatherName,

   request.CorrespondentCode,

   request.AccountNumber,

   request.BankCode,

   request.InsuranceNumber,

   request.StartDateLocal,

   request.EndDateLocal,

   request.Summary,

   (byte)request.MaritalStatus,

   (byte)request.Gender,

   request.Status,

   request.PersonnelNumber,

   request.EquivalentCode,
   request.IncludeInTaxDisk
        );

        // UpdateAsync receives the newly built entity, so how it is matched to a stored row is
        // decided by the repository and the entity, not here.
        await unitOfWork.PersonnelRepository.UpdateAsync(entity);

        // Data is true whenever UpdateAsync completes.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("کارمند با موفقیت ویرایش شد") };
    }
}
