/*
 * Updates a unit without loading it first. The handler maps the command, including its Code, to
 * UnitParamDto and builds a new Unit entity from that DTO alone. It passes the entity to
 * UpdateAsync and returns true with a translated message. No validator is declared in this file.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Store;

using AutoMapper;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

public class UpdateUnitCommand : UnitCommandDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the unit to update. Unlike the nullable Code on CreateUnitCommand, this one is
    /// non-nullable, so a request that omits it arrives with 0.
    /// </summary>
    public long Code { get; set; }
}


internal sealed class UpdateUnitCommandHandler : IRequestHandler<UpdateUnitCommand, BaseCommandResponse<bool>>
{
    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public UpdateUnitCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }
    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(UpdateUnitCommand request, CancellationToken cancellationToken)
    {
        var dto= _mapper.Map<UnitParamDto>(request);
        // The entity is built only from the request. Whatever the mapper leaves unset on
        // UnitParamDto reaches UpdateAsync with its default value.
        RENNOTIA.Valtelix.Domain.Entities.Store.Unit entity = new(dto);
        await _unitOfWorkContext.GetUnitOfWork().UnitRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("واحد سنجش با موفقیت ویرایش شد"),
        };
    }
}
