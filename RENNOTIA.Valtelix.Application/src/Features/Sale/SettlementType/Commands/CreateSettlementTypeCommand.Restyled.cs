/*
 * Creates a settlement type. MediatR hands a CreateSettlementTypeCommand to its handler, which
 * builds a SettlementType entity from Name, TaxEquivalentCode, Summary and the optional Code, and
 * inserts it through the current unit of work's repository. The handler returns the entity's Code
 * with a translated success message. The field rules live in SettlementTypeCommandValidator,
 * written against the shared DTO base, and the create validator pulls them in with Include.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using FluentValidation;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;

public class CreateSettlementTypeCommand : SettlementTypeCommandDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Nullable, so a caller may leave it out; the value, null included, goes straight into the
    /// entity constructor.
    /// </summary>
    public long? Code { get; set; }
}

internal sealed class CreateSettlementTypeCommandHandler : IRequestHandler<CreateSettlementTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateSettlementTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateSettlementTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new Domain.Entities.Sale.SettlementType(request.Name, request.TaxEquivalentCode, request.Summary, request.Code);
        await unitOfWork.SettlementTypeRepository.InsertAsync(entity);
        // entity.Code is read after InsertAsync, so the caller gets whatever Code the entity holds
        // once the insert has finished.
        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("نوع تسویه با موفقیت ثبت شد") };
    }
}

public sealed class CreateSettlementTypeCommandValidator : AbstractValidator<CreateSettlementTypeCommand>
{
    public CreateSettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Include applies every rule of the base-DTO validator to this command, so create and any
        // other command built on SettlementTypeCommandDto share one rule set.
        Include(new SettlementTypeCommandValidator(unitOfWorkContext, translate));
    }
}

internal sealed class SettlementTypeCommandValidator : AbstractValidator<SettlementTypeCommandDto>
{
    public SettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Name must be non-empty, so null, "" and whitespace all fail, and it may be at most 150
        // characters; the two checks report separate messages.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام نوع تسویه وارد نشده است")).MaximumLength(150).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام نوع تسویه بیش از حد مجاز است"));
        RuleFor(c => c.TaxEquivalentCode).NotEmpty().WithMessage(translate.GetValue("کد معادل مالیاتی وارد نشده است"));
        // Summary is optional: MaximumLength lets null pass and rejects only text longer than 300
        // characters.
        RuleFor(c => c.Summary).MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات نوع تسویه بیشتر از حد مجاز است"));
    }
}
