/*
 * Handles an update by building a fresh Personnel entity from the request fields, using the same
 * constructor call as the create handler. It passes the entity to the repository's UpdateAsync.
 * Once UpdateAsync completes, it returns Data true and a translated message. The response carries
 * no count of changed rows.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class UpdatePersonnelCommandHandler : IRequestHandler<UpdatePersonnelCommand,
    BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdatePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePersonnelCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // As in the create handler, the status enums are narrowed to byte. Gender must hold a
        // value, since .Value on an empty nullable throws InvalidOperationException.
        Domain.Entities.Salary.Personnel entity = new Domain.Entities.Salary.Personnel(DateTime.Now.GetSystemDate(),
    request.BirthPlace, request.BirthCertificatePlace, request.BirthCertificateNumber, request.FatherName,
    request.CorrespondentCode, request.AccountNumber, request.BankCode, request.InsuranceNumber,
    request.StartDateLocal, request.EndDateLocal, request.Summary,
    (byte)request.MaritalStatus, (byte)request.Gender!.Value,
    request.Status, request.PersonnelNumber,request.EquivalentCode, request.IncludeInTaxDisk);

        await unitOfWork.PersonnelRepository.UpdateAsync(entity);
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("کارمند با موفقیت ویرایش شد")
        };
    }
}
