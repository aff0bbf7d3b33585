/*
 * Deletes a product group by code. The handler asks the product group repository of the current
 * unit of work to delete the given code, then returns true with a translated success message. The
 * handler makes no checks itself; the checks for an invalid code, linked products and subgroups
 * live in DeleteProductGroupCommandValidator.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public class DeleteProductGroupCommand: IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteProductGroupCommandHandler : IRequestHandler<DeleteProductGroupCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;


    public DeleteProductGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext
        , IMapper mapper
        , ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.ProductGroupRepository.DeleteAsync(request.Code);
        // Data is set to true whenever DeleteAsync completes without throwing.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("گروه کالا با موفقیت حذف شد")
        };
    }
}
