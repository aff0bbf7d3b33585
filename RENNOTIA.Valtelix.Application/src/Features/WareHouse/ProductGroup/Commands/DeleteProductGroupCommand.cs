/*
 * Deletes a product group by its Code. The validator first requires a positive Code, and then
 * requires two repository checks on that code to return true: one with the method Create uses for
 * a parent's linked products, one for subgroups. Only after both pass does the handler call
 * DeleteAsync and report true with a translated message.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public class DeleteProductGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
internal sealed class DeleteProductGroupCommandHandler : IRequestHandler<DeleteProductGroupCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public DeleteProductGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Data is set to true once DeleteAsync completes. This handler does not check whether any
        // row matched the code.
        await unitOfWork.ProductGroupRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("گروه کالا با موفقیت حذف شد")
        };
    }
}
public sealed class DeleteProductGroupCommandValidator : AbstractValidator<DeleteProductGroupCommand>
{
    public DeleteProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // A Code of 0 or a negative value fails here. The async rules below still run on the
            // same value, since no cascade mode is set on these rules.
            RuleFor(p => p.Code)
              .GreaterThan(0)
              .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));

            RuleFor(p => p.Code)
              .MustAsync(async (code, token) =>
              {
                  // The group's own code goes to CheckParentLinkedProductAsync, the same check
                  // Create applies to a new group's parent. The rule passes when it returns true.
                  return await unitOfWork.ProductGroupRepository.CheckParentLinkedProductAsync(code);
              })
              .WithMessage(translate.GetValue("گروه کالا دارای کالا می باشد. امکان حذف وجود ندارد"));

            RuleFor(p => p.Code)
             .MustAsync(async (code, token) =>
             {
                 // The rule passes when CheckSubGroupAsync returns true for this code.
                 return await unitOfWork.ProductGroupRepository.CheckSubGroupAsync(code);
             })
              .WithMessage(translate.GetValue("گروه کالا دارای زیر گروه می باشد. امکان حذف وجود ندارد"));

        }
    }
}
