/*
 * Deletes personnel performance rows by their codes. The handler calls the repository's
 * DeleteAsync once for each code in the request, awaiting each call in turn. It then returns true
 * with a translated success message. The validator only requires the code list to be non-empty.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands
{




    public class DeletePersonnelPerformanceCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Each code is passed separately to DeleteAsync. A code that appears twice is sent to the
        /// repository twice.
        /// </summary>
        public IEnumerable<long> Codes { get; set; }
    }


    internal sealed class DeletePersonnelPerformanceCommandHandler : IRequestHandler<DeletePersonnelPerformanceCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITokenHelper _tokenHelper;

        private readonly ITranslate _translate;

        public DeletePersonnelPerformanceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeletePersonnelPerformanceCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The deletes run one after another in list order. If one call throws, the codes after
            // it are never sent to the repository.
            foreach (var code in request.Codes)
            {
                await unitOfWork.PersonnelPerformanceRepository.DeleteAsync(code);
            }

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کارکرد کارمند با موفقیت حذف شد"),
            };
        }
    }

    public sealed class DeletePersonnelPerformanceCommandValidator : AbstractValidator<DeletePersonnelPerformanceCommand>
    {
        public DeletePersonnelPerformanceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // NotEmpty on the collection rejects both a null list and an empty one, so the
            // handler's loop always has at least one code.
            RuleFor(c => c.Codes).NotEmpty().WithMessage(translate.GetValue("کد کارکرد وارد نشده است"));
        }
    }
}
