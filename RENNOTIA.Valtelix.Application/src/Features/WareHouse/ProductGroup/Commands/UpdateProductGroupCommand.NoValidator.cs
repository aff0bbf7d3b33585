/*
 * Changes the name and Id of an existing product group. The command holds the group's code, name
 * and Id. The handler maps it onto a Kala_Grp entity with AutoMapper and passes that entity to the
 * repository's UpdateAsync. The command has no parent code, so the request carries no tree
 * position; the update validator reads the stored parent itself.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public class UpdateProductGroupCommand: IRequest<BaseCommandResponse<bool>>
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


    public UpdateProductGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext
        , IMapper mapper
        , ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var productGroupDto = _mapper.Map<Kala_Grp>(request);

        await unitOfWork.ProductGroupRepository.UpdateAsync(productGroupDto);

        // Data is true whenever UpdateAsync completes without throwing.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("گروه کالا با موفقیت ویرایش شد")
        };
    }
}
