/*
 * Saves a batch of personnel performance rows. The handler can first delete the stored rows that
 * share each item's personnel code, year-month and type. It then builds one domain entity per item
 * and inserts them all in a single InsertAsync call. The two validators in this file check the
 * same command. The collection validator runs the per-item validator on every element of Data.
 * That validator requires positive personnel, workshop and type codes and a six-digit year-month
 * whose last two digits form a month from 1 to 12.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands
{

    public class CreatePersonnelPerformanceCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<PersonnelPerformanceParamDto> Data { get; set; }

        /// <summary>
        /// When false, the handler deletes matching stored rows before inserting. When true,
        /// nothing is deleted and the new rows are added next to whatever already exists.
        /// </summary>
        public bool IgnoreExistingItem { get; set; }
    }

    internal sealed class CreatePersonnelPerformanceCommandHandler : IRequestHandler<CreatePersonnelPerformanceCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITokenHelper _tokenHelper;

        private readonly ITranslate _translate;

        public CreatePersonnelPerformanceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreatePersonnelPerformanceCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


            // Deletion is keyed by personnel code, year-month and type, so every stored row
            // sharing that triple with an item is removed first. The delete pass finishes for
            // every item before any insert happens.
            if (!request.IgnoreExistingItem)
            {

                foreach (var item in request.Data)
                {
                    await unitOfWork.PersonnelPerformanceRepository.DeleteAsync(item.PersonnelCode, item.YearMonth, item.Type);
                }
            }


            // The list is sized from Data.Count(), so Data is enumerated here and again in the
            // loop below.
            var items = new List<global::RENNOTIA.Valtelix.Domain.Entities.Salary.PersonnelPerformance>(request.Data.Count());
            foreach (var item in request.Data)
            {
                items.Add(
                    new Domain.Entities.Salary.PersonnelPerformance(
                        item.PersonnelCode,
                        item.WorkshopCode,
                        item.YearMonth,
                        item.Type,
                        item.Minute,
                        item.Hour,
                        item.Day,
                        item.Amount,
                        item.TreatyRowCode));
            }



            // All entities go to the repository in one call after the delete pass, not one insert
            // per item.
            await unitOfWork.PersonnelPerformanceRepository.InsertAsync(items);



            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کارکرد کارمندان با موفقیت ثبت شد"),
            };
        }
    }

    public sealed class CreateListPersonnelPerformanceCommandValidator : AbstractValidator<CreatePersonnelPerformanceCommand>
    {
        public CreateListPersonnelPerformanceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {

            // Each element gets its own PersonnelPerformanceCommandValidator, so failures are
            // reported per item of Data.
            RuleForEach(x => x.Data)
                .SetValidator(x =>
                new PersonnelPerformanceCommandValidator(translate)
                );
        }
    }


    internal sealed class PersonnelPerformanceCommandValidator : AbstractValidator<PersonnelPerformanceParamDto>
    {
        public PersonnelPerformanceCommandValidator(ITranslate translate)
        {


            RuleFor(c => c.PersonnelCode)
                            .GreaterThan(0)
                            .WithMessage(translate.GetValue("کد کارمند وارد نشده است"));

            RuleFor(c => c.WorkshopCode)
                            .GreaterThan(0)
                            .WithMessage(translate.GetValue("کد کارگاه وارد نشده است"));


            RuleFor(c => c.Type)
                .GreaterThan((short)0)
                .WithMessage(translate.GetValue("نوع کارکرد وارد نشده است"));


            // Cascade stop means a default or empty year-month fails only NotEmpty, and the custom
            // check below never runs.
            RuleFor(c => c.YearMonth)
                .Cascade(CascadeMode.Stop)
                .NotEmpty().WithMessage(translate.GetValue("سال ماه کارکرد وارد نشده است"))
                .Custom((yearMonth, context) =>
                {

                    var strDate = yearMonth.ToString();
                    // A wrong length adds a failure but does not return, so the month is still
                    // checked. A five-digit value can therefore report two failures.
                    if (strDate.Length != 6)
                    {
                        context.AddFailure(translate.GetValue("سال ماه کارکرد به طور صحیح وارد نشده است"));
                    }

                    var month = strDate
                        .Right(2)
                        .ToInt(-1);

                    // Example: 140213 passes the length check, but its Right(2) part is 13, which
                    // is above 12 and fails. 140207 gives 7 and passes. A value that ToInt cannot
                    // read gives -1 and fails.
                    if (month is <= 0 or > 12)
                    {
                        context.AddFailure(translate.GetValue("ماه کارکرد نامعتبر است"));
                    }

                });
        }
    }
}
