/*
 * Carries a batch of dictionary entries for one language; CreateDictionaryCommandHandler sends
 * them to the cloud service or maps them to Gn_Dic rows, depending on the IsCloud setting.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;


namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands
{
    public class CreateDictionaryCommand : IRequest<BaseCommandResponse<bool>>
    {

        /// <summary>
        /// Must not be null, since the handler loops over or maps it without a check.
        /// </summary>
        public List<DictionaryDto> DictionaryItems { get; set; }
        /// <summary>
        /// Passed unchanged to both the cloud service and the local repository.
        /// </summary>
        public string Language { get; set; }



    }
}
