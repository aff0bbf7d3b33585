/*
 * Creates a product group. The command carries a code, name, parent code and Id. Its handler
 * normalizes the parent code, maps the command onto a Kala_Grp entity with AutoMapper and inserts
 * it through the product group repository of the current unit of work. The response carries the
 * value InsertAsync returns, plus a translated success message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public class CreateProductGroupCommand: IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
    public string? Name { get; set; }
    public long? ParentCode { get; set; }
    
    public string? Id { get; set; }
}

internal sealed class CreateProductGroupCommandHandler : IRequestHandler<CreateProductGroupCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;


    public CreateProductGroupCommandHandler(
        IUnitOfWorkContext unitOfWorkContext
        , IMapper mapper
        , ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateProductGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        
        // A parent code of 0 is set to null on the request itself before mapping, so the entity
        // has no parent. For example, ParentCode 0 maps as null, while 5 passes through unchanged.
        if (request.ParentCode == 0)
        {
            request.ParentCode = null;
        }


        var productGroupDto = _mapper.Map<Kala_Grp>(request);

        var newProductGroupCode = await unitOfWork.ProductGroupRepository.InsertAsync(productGroupDto);


        return new BaseCommandResponse<long>()
        {
            Data = newProductGroupCode,
            Message = _translate.GetValue("گروه کالا با موفقیت ایجاد شد")
        };
    }
}
