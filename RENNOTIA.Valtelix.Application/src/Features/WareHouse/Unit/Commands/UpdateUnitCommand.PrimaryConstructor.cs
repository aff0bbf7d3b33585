/*
 * Updates a measurement unit. The handler maps the command to a UnitParamDto and builds a fresh
 * Unit entity from it. It passes that entity to the repository's UpdateAsync and returns true with
 * a translated message.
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
	/// Code identifies the unit to update. Because it is non-nullable, an omitted value arrives as
	/// 0.
	/// </summary>
	public long Code { get; set; }
}

internal sealed class UpdateUnitCommandHandler(
	IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
	: IRequestHandler<UpdateUnitCommand, BaseCommandResponse<bool>>
{
	private readonly IMapper _mapper = mapper;
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle(UpdateUnitCommand request,
		CancellationToken cancellationToken)
	{
		var unit = _mapper.Map<UnitParamDto>(request);
		// The entity is constructed from the request rather than loaded from the repository.
		// UpdateAsync receives only what the mapping carries.
		var entity = new Domain.Entities.Store.Unit(unit);
		await _unitOfWorkContext.GetUnitOfWork().UnitRepository.UpdateAsync(entity);
		return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("واحد سنجش با موفقیت ویرایش شد") };
	}
}
