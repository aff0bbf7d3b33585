/*
 * Updates a single stored personnel performance row. The command carries the same fields as the
 * creation DTO plus the row's code. The handler builds a domain entity from those fields, with the
 * code as an extra constructor argument, and hands it to the repository's UpdateAsync. It then
 * returns true with a translated success message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands
{


    /// <summary>
    /// Inherits every field of PersonnelPerformanceParamDto, so a caller sends one flat object: the
    /// performance values and the Code of the row to change.
    /// </summary>
    public class UpdatePersonnelPerformanceCommand : PersonnelPerformanceParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }

    }


    internal sealed class UpdatePersonnelPerformanceCommandHandler : IRequestHandler<UpdatePersonnelPerformanceCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITokenHelper _tokenHelper;

        private readonly ITranslate _translate;

        public UpdatePersonnelPerformanceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdatePersonnelPerformanceCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


            // Unlike the create handler, this call passes request.Code as the last constructor
            // argument. That code ties the entity to an existing row instead of a new one.
            var item = new Domain.Entities.Salary.PersonnelPerformance(
                request.PersonnelCode,
                request.WorkshopCode,
                request.YearMonth,
                request.Type,
                request.Minute,
                request.Hour,
                request.Day,
                request.Amount,
                request.TreatyRowCode,
                request.Code);


            // The whole entity is passed, so every field, not only the changed ones, takes the
            // request's values.
            await unitOfWork.PersonnelPerformanceRepository.UpdateAsync(item);


            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کارکرد کارمند با موفقیت ویرایش شد"),
            };
        }
    }
}
