/*
 * Merges several vouchers into the one with the lowest number: it sorts the requested numbers,
 * passes the other numbers together with that destination to UpdateNumbersAsync, deletes those
 * other numbers in the login's fiscal year, and then calls SetAutoCodeAsync for that year.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{

    internal sealed class MergeDocumentCommandHandler : IRequestHandler<MergeDocumentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        private readonly ITokenHelper tokenHelper;

        public MergeDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
            this.tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(MergeDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The fiscal year from the login token is passed to the deletes and SetAutoCodeAsync,
            // but not to UpdateNumbersAsync.
            short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            // Sorting makes First the smallest number, so [15, 12, 20] gives destination 12.
            request.Numbers = request.Numbers.OrderBy(x => x).ToList();

            var destinationNumber = request.Numbers.First();
            // This excludes every copy of the destination, giving 15 and 20 in the example.
            var numbers = request.Numbers.Where(x => x != destinationNumber);

            await unitOfWork.DocumentRepository.UpdateNumbersAsync(
                newNumber: destinationNumber,
                numbers: numbers);

            foreach (long number in numbers)
                await unitOfWork.DocumentRepository.DeleteAsync(number, fiscalYear);

            // This runs only after all the deletes have finished.
            await unitOfWork.DocumentRepository.SetAutoCodeAsync(fiscalYear);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = translate.CombineDocumentOperationWasSuccessful
            };
        }
    }
}
