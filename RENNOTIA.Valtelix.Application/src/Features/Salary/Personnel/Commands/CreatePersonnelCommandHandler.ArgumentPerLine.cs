/*
 * Handles a create-personnel request. It takes the unit of work from the shared context and builds
 * a Personnel domain entity from the request fields plus the current system date. It inserts that
 * entity through PersonnelRepository and returns the entity's Code with a translated success
 * message. The field rules and duplicate checks sit in CreatePersonnelCommandValidator, not in
 * this handler.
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

internal sealed class CreatePersonnelCommandHandler : IRequestHandler<CreatePersonnelCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;


    public CreatePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreatePersonnelCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched per call from the injected context rather than stored, so
        // each request uses whatever unit of work the context currently provides.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments are positional, so their order must match the Personnel constructor exactly.
        // The first one is the system date derived from DateTime.Now via GetSystemDate, not a
        // request value. MaritalStatus and Gender are cast to byte here.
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


        await unitOfWork.PersonnelRepository.InsertAsync(entity);

        // Data is entity.Code, read only after InsertAsync has been awaited; the message text
        // passes through ITranslate before it is returned.
        return new BaseCommandResponse<long>() { Data = entity.Code, Message = _translate.GetValue("کارمند با موفقیت ثبت شد") };
    }
}
