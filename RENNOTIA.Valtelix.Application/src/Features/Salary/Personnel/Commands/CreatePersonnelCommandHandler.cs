/*
 * Handles the create request by building a Personnel domain entity from the request fields and
 * inserting it through the personnel repository of the current unit of work. It then returns the
 * entity's Code with a translated success message. The handler performs no checks of its own. The
 * rules for this request are in CreatePersonnelCommandValidator, so any field that reaches this
 * handler is used as given.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class CreatePersonnelCommandHandler : IRequestHandler<CreatePersonnelCommand,
    BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    public CreatePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    
    public async Task<BaseCommandResponse<long>> Handle(CreatePersonnelCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The first constructor argument comes from DateTime.Now through GetSystemDate, and the
        // status enums are narrowed to byte. Gender must hold a value: .Value on an empty nullable
        // throws InvalidOperationException, and the ! operator only silences the compiler warning.
        Domain.Entities.Salary.Personnel entity = new Domain.Entities.Salary.Personnel(DateTime.Now.GetSystemDate(),
            request.BirthPlace, request.BirthCertificatePlace, request.BirthCertificateNumber, request.FatherName,
            request.CorrespondentCode, request.AccountNumber, request.BankCode, request.InsuranceNumber,
            request.StartDateLocal, request.EndDateLocal, request.Summary,
            (byte)request.MaritalStatus, (byte)request.Gender!.Value,
            request.Status, request.PersonnelNumber, request.EquivalentCode, request.IncludeInTaxDisk);

        // Code is read from the entity only after InsertAsync completes, so the caller receives
        // whatever value the insert leaves on the entity.
        await unitOfWork.PersonnelRepository.InsertAsync(entity);
        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = _translate.GetValue("کارمند با موفقیت ثبت شد")
        };
    }
}
