/*
 * Deletes a phone book entry by Code. The validator first requires a positive Code and only then
 * checks that the entry exists. The handler calls DeleteAsync and reports success with Data set to
 * true.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Commands
{
    public class DeletePhoneBookCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeletePhoneBookCommandHandler : IRequestHandler<DeletePhoneBookCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeletePhoneBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeletePhoneBookCommand request, CancellationToken cancellationToken)
        {
            // The outcome of DeleteAsync is not inspected, and Data is true whenever the call
            // completes without throwing.
            await _unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("دفترچه تلفن با موفقیت حذف شد") };
        }
    }

    public sealed class DeletePhoneBookCommandValidator : AbstractValidator<DeletePhoneBookCommand>
    {
        public DeletePhoneBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is fetched once, when the validator is constructed, and the async
            // rule below reuses that instance at validation time.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // DependentRules makes the lookup run only after GreaterThan passes: a Code of 0 or -5
            // yields just the code message and makes no repository call.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                    {
                        var phoneBook = await unitOfWork.PhoneBookRepository.GetAsync(code);
                        if (phoneBook is null)
                            context.AddFailure(translate.GetValue("مورد انتخاب شده وجود ندارد"));
                    });
                });

        }

    }


}
