/*
 * Handles creation of a phone book entry through MediatR. The request is mapped to a
 * PhoneBookParamDto, turned into a PhoneBook entity and inserted through the unit of work's
 * repository, and the entity's Code comes back in the response. The companion validator adds a
 * name-uniqueness check on top of the shared field rules from PhoneBookCommandValidator.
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
    public class CreatePhoneBookCommand : PhoneBookCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public long? Code { get; set; }
    }

    internal sealed class CreatePhoneBookCommandHandler : IRequestHandler<CreatePhoneBookCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMapper _mapper;
        private readonly ITranslate _translate;

        public CreatePhoneBookCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                         IMapper mapper,
                                                         ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mapper = mapper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(
                        CreatePhoneBookCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // AutoMapper converts the command into the parameter DTO that the entity constructor
            // takes.
            var dto = _mapper.Map<PhoneBookParamDto>(request);
            var entity = new Domain.Entities.Store.PhoneBook(dto);
            await unitOfWork.PhoneBookRepository.InsertAsync(entity);

            // Code is read from the entity only after InsertAsync has been awaited.
            return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("دفترچه تلفن با موفقیت ایجاد شد") };

        }
    }

    public sealed class CreatePhoneBookCommandValidator : AbstractValidator<CreatePhoneBookCommand>
    {
        public CreatePhoneBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Empty names skip the database lookup, and the included rules still report them as
            // missing.
            When(c => c.Name.IsNotEmpty(), () =>
            {
                RuleFor(c => c.Name).CustomAsync(async (name, context, token) =>
                {
                    // Any existing row with this name fails creation. Because this is a
                    // CustomAsync rule, the validator must be run with ValidateAsync.
                    if (await unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.IsNameExistsAsync(name))
                    {
                        context.AddFailure(translate.GetValue("نام تکراری است"));
                    }
                });
            });

            Include(new PhoneBookCommandValidator(translate));

        }
    }
}
