/*
 * Creates a measurement unit. The handler maps the command to a UnitParamDto, builds a Unit entity
 * from it, inserts it through the current unit of work's UnitRepository, and returns the entity's
 * Code with a translated message. The validator first checks the repository for a duplicate name,
 * then applies the shared name and summary rules.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using AutoMapper;
using FluentValidation;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

public class CreateUnitCommand : UnitCommandDto,
	IRequest<BaseCommandResponse<long>>
{
	public long? Code { get; set; }
}

internal sealed class CreateUnitCommandHandler : IRequestHandler<CreateUnitCommand,
	BaseCommandResponse<long>>
{
	private readonly IMapper _mapper;
	private readonly ITranslate _translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public CreateUnitCommandHandler(IUnitOfWorkContext unitOfWorkContext,
		IMapper mapper, ITranslate translate)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mapper = mapper;
		_translate = translate;
	}

	public async Task<BaseCommandResponse<long>> Handle(CreateUnitCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		var unit = _mapper.Map<UnitParamDto>(request);
		// The entity is built from the mapped DTO, so any field the mapping skips never reaches
		// the insert.
		var parent = new Domain.Entities.Store.Unit(unit);
		await unitOfWork.UnitRepository.InsertAsync(parent);
		// The returned Code is read from the entity after InsertAsync has completed, not from the
		// request.
		return new BaseCommandResponse<long> { Data = parent.Code, Message = _translate.GetValue("واحد سنجش با موفقیت ایجاد شد") };
	}
}

public sealed class CreateUnitCommandValidator : AbstractValidator<CreateUnitCommand>
{
	public CreateUnitCommandValidator(IUnitOfWorkContext unitOfWorkContext,
		ITranslate translate)
	{
		// The duplicate-name query runs only for a non-empty Name. Blank names are left to the
		// NotEmpty rule in the included validator, so the repository is never asked about them.
		When(c => c.Name.IsNotEmpty(), () =>
		{
			RuleFor(c => c.Name).CustomAsync(async (name, context, token) =>
			{
				if (await unitOfWorkContext.GetUnitOfWork().UnitRepository.IsNameExistsAsync(name))
					context.AddFailure(translate.GetValue("نام واحد تکراری است"));
			});
		});

		// Include runs the shared UnitCommandDto rules against this same command, alongside the
		// duplicate check above.
		Include(new UnitCommandValidator(unitOfWorkContext, translate));
	}
}
