/*
 * Updates an existing phone book entry. The handler maps the command, Code included, to a
 * PhoneBookParamDto, builds a new PhoneBook entity from it and hands that entity to UpdateAsync
 * without loading the stored one first. The validator checks that Code is positive and names an
 * existing entry and that the name is not taken, then applies the shared field rules.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Commands
{
    public class UpdatePhoneBookCommand : PhoneBookCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code is non-nullable here, so an omitted Code arrives as 0 and fails the GreaterThan(0)
        /// rule.
        /// </summary>
        public long Code { get; set; }

    }

    internal sealed class UpdatePhoneBookCommandHandler : IRequestHandler<UpdatePhoneBookCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMapper _mapper;
        private readonly ITranslate _translate;

        public UpdatePhoneBookCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                         IMapper mapper,
                                                         ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mapper = mapper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdatePhoneBookCommand request, CancellationToken cancellationToken)
        {

            var dto = _mapper.Map<PhoneBookParamDto>(request);
            // The entity is built from request data alone, and nothing from the stored row is
            // merged in here.
            var entity = new Domain.Entities.Store.PhoneBook(dto);
            await _unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.UpdateAsync(entity);
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("دفترچه تلفن با موفقیت ویرایش شد") };
        }
    }

    public sealed class UpdatePhoneBookCommandValidator : AbstractValidator<UpdatePhoneBookCommand>
    {
        public UpdatePhoneBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {

            // The unit of work is captured once at construction and reused by the existence rule,
            // while the name rule calls GetUnitOfWork on each validation.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد درست وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                    {
                        var phoneBook = await unitOfWork.PhoneBookRepository.GetAsync(code);
                        if (phoneBook is null)
                            context.AddFailure(translate.GetValue("مورد انتخاب شده وجود ندارد"));
                    });
                });
            // This check is independent of the Code rules, so it still queries the repository when
            // Code is 0.
            When(c => c.Name.IsNotEmpty(), () =>
            {
                // The rule targets the whole command so that both Name and Code reach
                // IsNameExistsAsync, unlike the create check, which passes the name only.
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    if (await unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.IsNameExistsAsync(c.Name, c.Code))
                    {
                        context.AddFailure(translate.GetValue("نام تکراری است"));
                    }
                });
            });


            Include(new PhoneBookCommandValidator(translate));
        }
    }
}
