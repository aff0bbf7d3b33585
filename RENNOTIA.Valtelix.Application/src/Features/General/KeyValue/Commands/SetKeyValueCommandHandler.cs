/*
 * Stores one key/value pair through the key-value repository for the mediator request, defaulting
 * the section and passing the caller's database name along unchanged.
 */
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    internal sealed class SetKeyValueCommandHandler : IRequestHandler<SetKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public SetKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // An empty Section is replaced with "Public" on the request itself before the write,
            // so a key sent with no section lands among the public settings.
            if (request.Section.IsEmpty()) request.Section = "Public";
            await unitOfWork.KeyValueRepository.SetKeyValueAsync(request.Key, request.Value, request.Section, request.DatabaseName);
            var response = new BaseCommandResponse<bool>
            {
                Data = true
            };
            // Data is true whenever the write returns without throwing; no message is set.
            return response;
        }
    }
}
