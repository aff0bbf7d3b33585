/*
 * Edits an existing product group's Name and Id. The command carries no ParentCode, so a group
 * cannot move in the tree through this path. The validator requires a positive Code that
 * CheckCodeExistsAsync reports as present. It also checks the name and Id for duplicates within
 * the group's current parent, looking up that parent from the stored group. The handler maps the
 * request onto Kala_Grp and calls UpdateAsync.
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

public class UpdateProductGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string? Id { get; set; }
}
internal sealed class UpdateProductGroupCommandHandler : IRequestHandler<UpdateProductGroupCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public UpdateProductGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The mapped entity gets only what the request carries, so any parent value on it comes
        // from the AutoMapper profile or defaults, not from the stored row.
        var param = _mapper.Map<Kala_Grp>(request);

        await unitOfWork.ProductGroupRepository.UpdateAsync(param);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("گروه کالا با موفقیت ویرایش شد")
        };
    }
}
public sealed class UpdateProductGroupCommandValidator : AbstractValidator<UpdateProductGroupCommand>
{
    public UpdateProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Code must be above 0. The existence rule below also has to pass.
            RuleFor(p => p.Code)
              .GreaterThan(0)
              .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));
            RuleFor(p => p.Name)
                .NotEmpty()
                .WithMessage(translate.GetValue("نام گروه کالا درست وارد نشده است"));

            RuleFor(p => p)
              .MustAsync(async (request, token) =>
              {
                  // The stored group is loaded to find its current parent. If none is found,
                  // group?.ParentCode is null and the name is checked as if the group were top
                  // level.
                  var group = await unitOfWork.ProductGroupRepository.GetAsync(request.Code);

                  // request.Code is passed along with the name and parent, unlike in Create.
                  return await unitOfWork.ProductGroupRepository.CheckDuplicateNameAsync(request.Name.ToStringEmpty(), group?.ParentCode, request.Code);
              })
              .WithMessage(translate.GetValue("نام گروه کالا تکراری است قبلا در سیستم ثبت شده است"));

            RuleFor(p => p.Code)
               .MustAsync(async (code, token) =>
               {
                   // This is the reverse of Create: the code must already exist, so the rule
                   // passes only when CheckCodeExistsAsync returns true.
                   var exists = await unitOfWork.ProductGroupRepository.CheckCodeExistsAsync(code);
                   return exists == true;
               })
               .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));
            RuleFor(p => p)
              .MustAsync(async (request, token) =>
              {
                  if (string.IsNullOrEmpty(request.Id))
                  {
                      return true;
                  }

                  // This rule reads the parent through GetParentCodeAsync, not the GetAsync call
                  // the name rule uses, so each rule does its own lookup for the same group.
                  var parentCode = await unitOfWork.ProductGroupRepository.GetParentCodeAsync(request.Code);

                  return await unitOfWork.ProductGroupRepository.CheckDuplicateIdAsync(request.Id, parentCode, request.Code);
              })
              .WithMessage(translate.GetValue("شناسه گروه تکراریست"));
        }
    }
}
