/*
 * Creates product groups through a MediatR command, a handler and a FluentValidation validator.
 * The validator runs its rules against repository lookups: a non-empty name, a name unique under
 * the same parent, an unused Code, a parent that exists and passes the linked-product and
 * tree-level checks, and a unique Id. The handler then turns a ParentCode of 0 into null, maps the
 * request onto a Kala_Grp entity, inserts it and returns the repository's long result. The
 * validator takes one unit of work in its constructor, and every async rule shares it.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

/// <summary>
/// Code and ParentCode are nullable. A null Code skips the code-uniqueness rule, and a ParentCode
/// of null or 0 makes a top-level group.
/// </summary>
public class CreateProductGroupCommand : IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
    public string Name { get; set; }
    public long? ParentCode { get; set; }
    public string? Id { get; set; }
}
internal sealed class CreateProductGroupCommandHandler : IRequestHandler<CreateProductGroupCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public CreateProductGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    /// <summary>
    /// Returns the value from InsertAsync as Data, with the success text run through
    /// _translate.GetValue.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This step runs before mapping so that a client sending 0 gets a null parent on the
        // entity. It also changes the request object itself.
        if (request.ParentCode == 0)
        {
            request.ParentCode = null;
        }

        // The AutoMapper profile decides which request fields reach the Kala_Grp entity, including
        // Code, Id and the normalised ParentCode.
        var param = _mapper.Map<Kala_Grp>(request);

        var result = await unitOfWork.ProductGroupRepository.InsertAsync(param);

        return new BaseCommandResponse<long>
        {
            Data = result,
            Message = _translate.GetValue("گروه کالا با موفقیت ایجاد شد")
        };
    }
}
public sealed class CreateProductGroupCommandValidator : AbstractValidator<CreateProductGroupCommand>
{
    public CreateProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(p => p.Name)
               .NotEmpty()
               .WithMessage(translate.GetValue("نام گروه کالا درست وارد نشده است"));

            // The name check is scoped by ParentCode, so the same name may occur under different
            // parents. Name is turned into a string with ToStringEmpty before the call, and a
            // ParentCode of 0 is looked up as no parent, as the handler stores it.
            RuleFor(p => p)
              .MustAsync(async (request, token) =>
              {
                  return await unitOfWork.ProductGroupRepository.CheckDuplicateNameAsync(request.Name.ToStringEmpty(), request.ParentCode == 0 ? null : request.ParentCode);
              })
              .WithMessage(translate.GetValue("نام گروه کالا تکراری است قبلا در سیستم ثبت شده است"));

            // The rule passes when Code is null, or when CheckCodeExistsAsync reports the code as
            // not yet used. For example, code 12 passes only if the repository returns false for
            // 12.
            RuleFor(p => p.Code)
              .MustAsync(async (code, token) =>
              {
                  if (code == null)
                  {
                      return true;
                  }
                  var exists = await unitOfWork.ProductGroupRepository.CheckCodeExistsAsync(code.Value);
                  return exists == false;
              })
              .WithMessage(translate.GetValue("کد گروه کالا تکراری است"));

            // A given ParentCode must refer to an existing group. A null or 0 ParentCode skips
            // this check.
            RuleFor(p => p.ParentCode)
              .MustAsync(async (parentCode, token) =>
              {
                  // This rule skips both null and 0, matching the handler's treatment of 0 as no
                  // parent.
                  if (parentCode == null || parentCode == 0)
                  {
                      return true;
                  }
                  return await unitOfWork.ProductGroupRepository.CheckParentExistsAsync(parentCode.Value);
              })
              .WithMessage(translate.GetValue("سرگروه وجود ندارد یا شناسه سرگروه معتبر نیست"));
            // Only null skips this rule. A ParentCode of 0 is passed to the repository as is, and
            // the rule passes when CheckParentLinkedProductAsync returns true.
            RuleFor(p => p.ParentCode)
              .MustAsync(async (parentCode, token) =>
              {
                  if (parentCode == null)
                  {
                      return true;
                  }
                  return await unitOfWork.ProductGroupRepository.CheckParentLinkedProductAsync(parentCode.Value);
              })
              .WithMessage(translate.GetValue("امکان ایجاد زیر گروه کالا وجود ندارد. سرگروه دارای کالا می باشد"));
            // As above, only null skips this rule. Any other ParentCode, 0 included, goes to
            // CheckTreeLevelAsync, and the rule passes when it returns true.
            RuleFor(p => p.ParentCode)
             .MustAsync(async (parentCode, token) =>
             {
                 if (parentCode == null)
                 {
                     return true;
                 }
                 return await unitOfWork.ProductGroupRepository.CheckTreeLevelAsync(parentCode.Value);
             })
             .WithMessage(translate.GetValue("ایجاد زیرگروه کالا فقط تا سه سطح امکان پذیر است"));

            // An Id that is null or empty passes without a lookup. Otherwise the rule passes when
            // CheckDuplicateIdAsync returns true for that Id.
            RuleFor(p => p)
              .MustAsync(async (request, token) =>
              {
                  if (string.IsNullOrEmpty(request.Id))
                  {
                      return true;
                  }
                  return await unitOfWork.ProductGroupRepository.CheckDuplicateIdAsync(request.Id);
              })
              .WithMessage(translate.GetValue("شناسه گروه تکراریست"));
        }
    }
}
