/*
 * Registers Mapster mappings for document, warehouse, translation, unit, detail-account, loan and
 * SMS types into the TypeAdapterConfig passed to Register. Most pairs rely on Mapster matching
 * members by name, and explicit Map calls appear only where names differ or a cast is needed.
 * Pairs marked TwoWays also get the reverse map, so editing either type affects both directions.
 */
using Mapster;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Language.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

namespace RENNOTIA.Valtelix.Application.Mappers;

/// <summary>
/// Mapster registrations that parallel the AutoMapper profile, for code that maps through Mapster.
/// </summary>
public class MapsterConfig : IRegister
{
    /// <summary>
    /// Parameterless, so Mapster can create the class when it scans an assembly for IRegister
    /// implementations.
    /// </summary>
    public MapsterConfig()
    {
    }
    /// <summary>
    /// Each NewConfig call starts fresh settings for its source and destination pair, so a pair
    /// registered twice keeps only the later settings.
    /// </summary>
    public void Register(TypeAdapterConfig config)
    {

        #region Common

        #endregion

        #region Commands

        // TwoWays also lets a CreateDocumentCommand be mapped back into a DocumentDto.
        config.NewConfig<DocumentDto, CreateDocumentCommand>()
            .TwoWays();

        #endregion
        #region Dtos

        config.NewConfig<ArticleDto, DocumentItemParamDto>()
            .TwoWays();
        #endregion
        #region Valueobjects

        // One direction only: no map from AccountDto back to the Account value object is
        // registered here.
        config.NewConfig<Domain.ValueObjects.Account, AccountDto>();
        #endregion
        #region WareHouseModules

        #region ProductGroup

        // TwoWays also registers the command-to-entity map.
        config.NewConfig<Domain.Entities.Store.Kala_Grp, CreateProductGroupCommand>()
            .TwoWays()
            ;
        // Kala_Grp maps both ways with the create and update commands, and the update command also
        // maps both ways with ProductGroupDto.
        config.NewConfig<Domain.Entities.Store.Kala_Grp, UpdateProductGroupCommand>()
            .TwoWays()
            ;
        config.NewConfig<ProductGroupDto, UpdateProductGroupCommand>()
            .TwoWays();

        #endregion
        #region Language

        // Gn_Language and CreateLanguageCommand map in both directions by matching names.
        config.NewConfig<Domain.Entities.Translate.Gn_Language, CreateLanguageCommand>().TwoWays();
        config
            .NewConfig<Domain.Entities.Translate.Gn_Dic, CreateDictionaryCommand>()
            .TwoWays();
        // TwoWays is declared before Map. It sets DictionaryDto.Value from Gn_Dic.Translate, and
        // the reverse map is derived from it.
        config
            .NewConfig<Domain.Entities.Translate.Gn_Dic, DictionaryDto>()
            .TwoWays()
            .Map(dest => dest.Value, src => src.Translate);

        #endregion
        #region Product
        // Names differ, so UnitCode must be mapped to Code explicitly.
        config.NewConfig<ProductSecondaryUnit, SecondaryUnitDto>()
            .Map(dest => dest.Code, src => src.UnitCode)
            ;
        #endregion

        #region Unit

        // The create and update commands both flatten into the same UnitParamDto, one way only.
        config.NewConfig<CreateUnitCommand, Domain.Dtos.UnitParamDto>();
        config.NewConfig<UpdateUnitCommand, Domain.Dtos.UnitParamDto>();

        #endregion

        #endregion

        #region DetailAccountModule

        // Each detail-account pair is registered one way only.
        config.NewConfig<DetailAccountDto, DetailAccountParamDto>();
        config.NewConfig<Domain.Entities.Accounting.DetailAccount, DetailAccountDto>();

        #endregion

        #region Salary

        #region Loan

        // The loan commands and their installment rows map one way into the domain parameter DTOs.
        config.NewConfig<CreateLoanCommand, Domain.Dtos.LoanParamDto>();
        config.NewConfig<UpdateLoanCommand, Domain.Dtos.LoanParamDto>();
        config.NewConfig<LoanInstallmentCommandDto, Domain.Dtos.LoanInstallmentParamDto>();

        #endregion
        #region SMS

        // State is stored as a byte. Values over 255 wrap in an unchecked context.
        config.NewConfig<SmsDto, Domain.Entities.SmsCenter.Sms>()
            .Map(dest => dest.State, src => (byte)src.State)
            ;
        #endregion

        #endregion

    }
}
