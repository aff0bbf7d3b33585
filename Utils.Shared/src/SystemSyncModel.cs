/*
 * Declares data-shape classes, nested in SystemSyncModel, for forms, menus, functions, events,
 * object mappers, class definitions and SQL scripts. DataAnnotations attributes on them mark keys,
 * required fields, length limits and column types. SystemImporterModel gathers these shapes into
 * string-keyed dictionaries and lists, so one object can carry a whole batch together. Most
 * classes only hold properties. The one with behavior is ExtendedProperties: it parses the
 * semicolon-separated key=value text of FormObjectModel.ExtProps, reached through
 * ObjectModel.ExtPropsValue, into typed settings each time a property is read. Several classes
 * derive from others to add a few fields.
 */
using Microsoft.Extensions.Primitives;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System;

namespace Utils
{
    /// <summary>
    /// Holds no members of its own, only nested types, so outside code refers to them as
    /// SystemSyncModel.FormModel, SystemSyncModel.EventModel and so on.
    /// </summary>
    public class SystemSyncModel
    {
        /// <summary>
        /// Aggregates one batch of definitions. Every collection starts empty through a collection
        /// expression, so a new instance can be filled without null checks.
        /// </summary>
        public class SystemImporterModel
        {
            /// <summary>
            /// The string keys come from whatever fills these dictionaries. Dictionary.Add throws
            /// ArgumentException on a duplicate key while the indexer overwrites, so the filling
            /// code decides what happens when two items share a key.
            /// </summary>
            public Dictionary<string, FormModel> FormIds { get; set; } = [];
            public Dictionary<string, SystemMenuModel> MenuIds { get; set; } = [];
            public Dictionary<string, FunctionModel> FuncIds { get; set; } = [];
            public Dictionary<string, ObjectMapperModel> Mappers { get; set; } = [];
            public Dictionary<string, EventModel> Events { get; set; } = [];
            public Dictionary<string, FormObjectModel> Objects { get; set; } = [];
            public Dictionary<string, EntityControlModel> EntityCs { get; set; } = [];
            public Dictionary<string, EntitySaveEventModel> SaveEvents { get; set; } = [];
            public Dictionary<string, FormControlMapperModel> CtrlMappers { get; set; } = [];
            public Dictionary<string, FrameWorkModel> FrameWorks { get; set; } = [];
            public Dictionary<string, FunctionParamModel> FuncParams { get; set; } = [];
            public Dictionary<string, FormLevelPropModel> LevelProps { get; set; } = [];
            public Dictionary<string, ErrorModel> Errors { get; set; } = [];
            /// <summary>
            /// The class definitions and scripts are kept in lists. Unlike the dictionaries above,
            /// lists allow duplicates and keep insertion order.
            /// </summary>
            public List<ObjClassModel> ObjClasses { get; set; } = [];
            public List<ObjClassDetailModel> ObjClassDetails { get; set; } = [];
            public List<ObjClassRelationModel> ObjClassRelations { get; set; } = [];
            /// <summary>
            /// Holds ScriptModel and ScriptTypeModel, the derived shapes that add Type and __Rc,
            /// rather than the plain FunctionSqlModel and FunctionTypeSqlModel.
            /// </summary>
            public List<ScriptModel> FunctionsSql { get; set; } = [];
            public List<ScriptTypeModel> FunctionTypesSql { get; set; } = [];
        }
        /// <summary>
        /// Code is the key. With [Required] plus [MaxLength(300)], DataAnnotations validation
        /// rejects a null Name or one longer than 300 characters, while the other strings may be
        /// null.
        /// </summary>
        public class FrameWorkModel
        {
            [Key]
            public int Code { get; set; }
            public int SystemId { get; set; }
            /// <summary>
            /// Nullable, so a row may have no ParentCode at all, unlike SystemId, which is a plain
            /// int and reads 0 when unset.
            /// </summary>
            public int? ParentCode { get; set; }
            [Required]
            [MaxLength(300)]
            public string Name { get; set; }
            [MaxLength(900)]
            public string ParentDesc { get; set; }
            [MaxLength(255)]
            public string Tozihat { get; set; }
        }
        /// <summary>
        /// Code is the key. Only FnName is required, and it is capped at 200 characters.
        /// </summary>
        public class FunctionModel
        {
            [Key]
            public int Code { get; set; }
            public int FrameWork { get; set; }
            [Required]
            [MaxLength(200)]
            public string FnName { get; set; }
            [MaxLength(300)]
            public string Name { get; set; }
            /// <summary>
            /// Mapped to an ntext column with no MaxLength, so the source text has no length limit
            /// in validation.
            /// </summary>
            [Column(TypeName = "ntext")]
            public string SourceCode { get; set; }
            [MaxLength(300)]
            public string ResultType { get; set; }
            [MaxLength(255)]
            public string Remark { get; set; }
            public bool SaveLog { get; set; }
            /// <summary>
            /// Nullable bytes: each holds 0–255 or null.
            /// </summary>
            public byte? ScriptLang { get; set; }
            public byte? ApiType { get; set; }
            /// <summary>
            /// Version and ApiUrl carry no MaxLength, so validation puts no length limit on them.
            /// </summary>
            public string Version { get; set; }
            public bool? IsArrayResult { get; set; }
            public bool? IsRequiredResult { get; set; }
            public string ApiUrl { get; set; }
            public int? ApiConfigId { get; set; }
            public byte? ApiLevel { get; set; }
        }
        /// <summary>
        /// CodeFunc and NameParam both carry [Key], so together they identify a row. The same
        /// NameParam may repeat under different CodeFunc values but not twice under one.
        /// </summary>
        public class FunctionParamModel
        {
            [Key]
            public int CodeFunc { get; set; }
            [Key]
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string NameParam { get; set; }
            /// <summary>
            /// Required and stored as varchar of at most 200, the same limits as NameParam.
            /// </summary>
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamType { get; set; }
            /// <summary>
            /// A byte, so RNo is limited to 0–255 and reads 0 when unset.
            /// </summary>
            public byte RNo { get; set; }
            [MaxLength(200)]
            public string Remark { get; set; }
            /// <summary>
            /// Nullable flags keep null distinct from false.
            /// </summary>
            public bool? IsRequired { get; set; }
            public bool? IsArray { get; set; }
            public bool? IsHeader { get; set; }
        }
        /// <summary>
        /// Keyed by a string Id of at most 50 characters rather than a number.
        /// </summary>
        public class FormModel
        {
            [Key]
            [MaxLength(50)]
            [Required]
            public string Id { get; set; }
            [MaxLength(300)]
            public string FormTitle { get; set; }
            /// <summary>
            /// FormCodeN and FormObjsN map to ntext and carry no length limit.
            /// </summary>
            [Column(TypeName = "ntext")]
            public string FormCodeN { get; set; }
            [Column(TypeName = "ntext")]
            public string FormObjsN { get; set; }
            /// <summary>
            /// Nullable ints, so each service id may be left unset.
            /// </summary>
            public int? AddSrvId { get; set; }
            public int? EditSrvId { get; set; }
            public int? DelSrvId { get; set; }
            [MaxLength(100)]
            public string TblName { get; set; }
            [MaxLength(300)]
            public string KeyFields { get; set; }
            /// <summary>
            /// Height and Width are nullable shorts, holding -32768 to 32767 or null.
            /// </summary>
            public short? Height { get; set; }
            public short? Width { get; set; }
            /// <summary>
            /// Limited to 4000 characters, unlike the ntext fields above.
            /// </summary>
            [MaxLength(4000)]
            public string CheckScript { get; set; }
            public byte? CodeModel { get; set; }
            /// <summary>
            /// Each Can* flag is a nullable bool, so it has three states: true, false and unset.
            /// </summary>
            public bool? CanAdd { get; set; }
            public bool? CanEdit { get; set; }
            public bool? CanDel { get; set; }
            public bool? CanReport { get; set; }
            public bool? CanSave { get; set; }
            public bool? CanExport { get; set; }
            [MaxLength(1000)]
            public string EntityNames { get; set; }
            /// <summary>
            /// Systemic is a plain bool, so it reads false unless set.
            /// </summary>
            public bool Systemic { get; set; }
            [MaxLength(900)]
            public string HelpUrl { get; set; }
            public bool? NoClose { get; set; }
            public DateTime? ModifiedOn { get; set; }
            public int? ModifierUid { get; set; }
            public bool? IsPortalDisplay { get; set; }
            public bool? IsWebDesigner { get; set; }
        }
        /// <summary>
        /// Adds three plain bool flags that read false unless set. They carry no attributes and sit
        /// alongside the inherited FormModel fields.
        /// </summary>
        public class CustomFormModel:FormModel
        {
            public bool NeedInit { get; set; }
            public bool NeedCheck { get; set; }
            public bool HasMapper { get; set; }
        }
        /// <summary>
        /// Keyed by an int Id.
        /// </summary>
        public class SystemDefineModel
        {
            [Key]
            public int Id { get; set; }
            [MaxLength(300)]
            public string SystemName { get; set; }
            /// <summary>
            /// Enable is an int rather than a bool, so it can hold values other than 0 and 1.
            /// </summary>
            public int Enable { get; set; }
            public int Index { get; set; }
            public int? ParentId { get; set; }
            /// <summary>
            /// Both attributes share one bracket. The 50-character limit matches FormModel.Id.
            /// </summary>
            [Column(TypeName = "varchar"), MaxLength(50)]
            public string FormId { get; set; }
            [MaxLength(250)]
            public string Desc { get; set; }
            [Column(TypeName = "varchar"), MaxLength(50)]
            public string PreFix { get; set; }
            [MaxLength(300)]
            public string P1 { get; set; }
            [MaxLength(300)]
            public string P2 { get; set; }
            [MaxLength(300)]
            public string P3 { get; set; }
            [MaxLength(300)]
            public string P4 { get; set; }
            [MaxLength(300)]
            public string P5 { get; set; }
            [MaxLength(300)]
            public string P6 { get; set; }
            [MaxLength(300)]
            public string P7 { get; set; }
            public int? IconId { get; set; }
            [Column(TypeName = "varchar"), MaxLength(900)]
            public string Z { get; set; }
            public bool IsModal { get; set; }
            /// <summary>
            /// MenuType is a plain byte, 0–255, and reads 0 when unset.
            /// </summary>
            public byte MenuType { get; set; }
            /// <summary>
            /// ModifiedOn and PublishDate are nullable, so either may be left unset.
            /// </summary>
            public DateTime? ModifiedOn { get; set; }
            public DateTime? PublishDate { get; set; }
            public short? ProjectState { get; set; }
            public bool? LockState { get; set; }
            public bool? IsWebDesigner { get; set; }
            public bool? IsWebsiteMode { get; set; }
            public int? WorkspaceId { get; set; }
        }
        /// <summary>
        /// Adds the same three nullable service ids that FormModel declares, plus a nullable
        /// LastFormModifiedOn.
        /// </summary>
        public class SystemMenuModel : SystemDefineModel
        {
            public int? AddSrvId { get; set; }
            public int? EditSrvId { get; set; }
            public int? DelSrvId { get; set; }
            public DateTime? LastFormModifiedOn { get; set; }
        }
        /// <summary>
        /// Keyed by an int Id. FormId is required, stored as varchar, and capped at 50 characters,
        /// the same length as FormModel.Id.
        /// </summary>
        public class ObjectMapperModel
        {
            [Key]
            public int Id { get; set; }
            [Required]
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string FormId { get; set; }
            [MaxLength(4000)]
            public string DefValue { get; set; }
            [MaxLength(200)]
            public string ObjName { get; set; }
            [MaxLength(200)]
            public string FieldName { get; set; }
            [MaxLength(200)]
            public string TblName { get; set; }
            [MaxLength(900)]
            public string Formula { get; set; }
            /// <summary>
            /// LookUpSql has no MaxLength, so validation sets no limit on it.
            /// </summary>
            public string LookUpSql { get; set; }
            [MaxLength(300)]
            public string Remark { get; set; }
            /// <summary>
            /// A nullable byte. FormLevelPropModel also has a byte LevelA, which there is part of
            /// its key.
            /// </summary>
            public byte? LevelA { get; set; }
            [MaxLength(900)]
            public string DynCaption { get; set; }
            [MaxLength(900)]
            public string DynVisible { get; set; }
            /// <summary>
            /// Here FieldOption is a varchar string, whereas EntityControlModel.FieldOption is a
            /// nullable byte.
            /// </summary>
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string FieldOption { get; set; }
            [MaxLength(4000)]
            public string WebMethods { get; set; }
            [MaxLength(4000)]
            public string DynEnable { get; set; }
        }
        /// <summary>
        /// FormId and Name both carry [Key], so an event row is identified by the pair: one name
        /// can appear once per form.
        /// </summary>
        public class EventModel
        {
            [Key]
            [Required]
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string FormId { get; set; }
            [Key]
            [Required]
            [MaxLength(100)]
            [Column(TypeName = "varchar")]
            public string Name { get; set; }
            /// <summary>
            /// Required, with at most 10 varchar characters.
            /// </summary>
            [Required]
            [MaxLength(10)]
            [Column(TypeName = "varchar")]
            public string CommandType { get; set; }
            [Column(TypeName = "ntext")]
            public string CommandScript { get; set; }
            /// <summary>
            /// A char column is fixed width, so on SQL Server a shorter value is stored padded with
            /// trailing spaces and may need trimming before comparison.
            /// </summary>
            [MaxLength(5)]
            [Column(TypeName = "char")]
            public string ShowFormId { get; set; }
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string CommandCtrl { get; set; }
            /// <summary>
            /// Seven fixed ParamCtrl/Param pairs follow, each an optional varchar of at most 200.
            /// </summary>
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl1 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param1 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl2 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param2 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl3 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param3 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl4 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param4 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl5 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param5 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl6 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param6 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ParamCtrl7 { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Param7 { get; set; }
            /// <summary>
            /// Nullable flags, so each may be true, false or unset.
            /// </summary>
            public bool? FinalMessage { get; set; }
            public bool? RefreshAfter { get; set; }
            public bool? Waite4Commit { get; set; }
            public bool? OnSucessClose { get; set; }
            public bool? MultiSelParam { get; set; }
            [MaxLength(900)]
            public string Title { get; set; }
            [MaxLength(3000)]
            public string OtherFields { get; set; }
            /// <summary>
            /// ActiveLevel is a plain short and reads 0 when unset.
            /// </summary>
            public short ActiveLevel { get; set; }
            [MaxLength(300)]
            public string ParamOutCtrl { get; set; }
            [MaxLength(300)]
            public string ParamOutField { get; set; }
            [MaxLength(400)]
            public string ReportGroup { get; set; }
            /// <summary>
            /// NextEventName and ElseEventName each allow up to 4000 characters.
            /// </summary>
            [MaxLength(4000)]
            public string NextEventName { get; set; }
            [MaxLength(4000)]
            public string ElseEventName { get; set; }
            public byte? EventType { get; set; }
            /// <summary>
            /// DynParams and DynParamsOut have no length limit.
            /// </summary>
            public string DynParams { get; set; }
            public string DynParamsOut { get; set; }
            [MaxLength(900)]
            public string CommandMenu { get; set; }
            /// <summary>
            /// Nullable, so EventOrder may be left unset.
            /// </summary>
            public short? EventOrder { get; set; }
        }
        /// <summary>
        /// Carries no attributes at all: no key, no required fields and no length limits.
        /// </summary>
        public class EntitySaveEventModel
        {
            public string EntityName { get; set; }
            public string LoadSql { get; set; }
        }
        /// <summary>
        /// ObjName and FieldName both carry [Key], so one row exists per object and field pair.
        /// </summary>
        public class EntityControlModel
        {
            [Key]
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ObjName { get; set; }
            [Key]
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string FieldName { get; set; }
            /// <summary>
            /// A nullable byte here, unlike the varchar FieldOption on ObjectMapperModel.
            /// </summary>
            public byte? FieldOption { get; set; }
            public string LookUpSql { get; set; }
            [MaxLength(4000)]
            public string DefaultValue { get; set; }
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string EditMask { get; set; }
            /// <summary>
            /// OrderA is a nullable short.
            /// </summary>
            public short? OrderA { get; set; }
        }
        /// <summary>
        /// Keyed by an int Code. All four strings are required varchar. FormId keeps the
        /// 50-character limit used elsewhere.
        /// </summary>
        public class FormControlMapperModel
        {
            [Key]
            public int Code { get; set; }
            [Required]
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string FormId { get; set; }
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string UiControl { get; set; }
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string ObjName { get; set; }
            [Required]
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// FormId and LevelA together form the key. Because LevelA is a byte, one FormId can have
        /// at most 256 distinct levels.
        /// </summary>
        public class FormLevelPropModel
        {
            [Key]
            [Required]
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string FormId { get; set; }
            [Key]
            public byte LevelA { get; set; }
            /// <summary>
            /// SqlLevel maps to ntext, with no length limit.
            /// </summary>
            [Column(TypeName = "ntext")]
            public string SqlLevel { get; set; }
            /// <summary>
            /// Caption is required and capped at 300 characters.
            /// </summary>
            [Required]
            [MaxLength(300)]
            public string Caption { get; set; }
            [MaxLength(300)]
            public string KeyFieldName { get; set; }
            [MaxLength(300)]
            public string RefFieldName { get; set; }
            [MaxLength(300)]
            public string NameField { get; set; }
            [MaxLength(300)]
            public string MainTable { get; set; }
            [MaxLength(500)]
            public string DefSort { get; set; }
            /// <summary>
            /// LevelColor allows at most 10 varchar characters.
            /// </summary>
            [MaxLength(10)]
            [Column(TypeName = "varchar")]
            public string LevelColor { get; set; }
        }
        /// <summary>
        /// SystemId and ErrorNumber together identify a message, so the same ErrorNumber may repeat
        /// across systems.
        /// </summary>
        public class ErrorModel
        {
            [Key]
            public int SystemId { get; set; }
            [Key]
            public int ErrorNumber { get; set; }
            /// <summary>
            /// Required, up to 4000 characters.
            /// </summary>
            [Required]
            [MaxLength(4000)]
            public string ErrorMessage { get; set; }
        }
        /// <summary>
        /// FormId and ComponentName form the key. Id is a separate int that takes no part in that
        /// key.
        /// </summary>
        public class FormObjectModel
        {
            [Key]
            [Required]
            [MaxLength(50)]
            [Column(TypeName = "varchar")]
            public string FormId { get; set; }
            [Key]
            [Required]
            [MaxLength(400)]
            [Column(TypeName = "varchar")]
            public string ComponentName { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string Container { get; set; }
            public int Id { get; set; }
            [MaxLength(255)]
            public string ObjClassName { get; set; }
            /// <summary>
            /// These text fields have no length limit. ExtProps is the text that ExtendedProperties
            /// parses.
            /// </summary>
            public string DefValue { get; set; }
            public string Validation { get; set; }
            public string LookupItems { get; set; }
            public string LookupCodes { get; set; }
            public string ExtProps { get; set; }
            [MaxLength(900)]
            public string Caption { get; set; }
            /// <summary>
            /// Size and position are plain shorts and read 0 unless set.
            /// </summary>
            public short CtrlHeight { get; set; }
            public short CtrlWidth { get; set; }
            public short CtrlLeft { get; set; }
            public short CtrlTop { get; set; }
            /// <summary>
            /// CtrlEnabled and CtrlVisible read false unless set.
            /// </summary>
            public bool CtrlEnabled { get; set; }
            public bool CtrlVisible { get; set; }
            /// <summary>
            /// Anchors allows at most 4 varchar characters.
            /// </summary>
            [MaxLength(4)]
            [Column(TypeName = "varchar")]
            public string Anchors { get; set; }
            /// <summary>
            /// Defaults to -1 instead of null or 0, so an object created without a TabOrder reads
            /// -1.
            /// </summary>
            public short? TabOrder { get; set; } = -1;
        }
        /// <summary>
        /// Adds plain properties without attributes on top of FormObjectModel.
        /// </summary>
        public class ObjectModel : FormObjectModel
        {
            public string FieldName { get; set; }
            public bool IsLookUp { get; set; }
            public string Tag { get; set; }
            public bool IsRequired { get; set; }
            public bool IsOnline { get; set; }
            public string Style { get; set; }
            public string DefText { get; set; }
            public string EventName { get; set; }
            public bool ExportExcel { get; set; }
            /// <summary>
            /// Builds a new ExtendedProperties on every read. Each of its properties re-parses
            /// ExtProps, so reading ten settings parses the text ten times, and holding the
            /// instance caches nothing.
            /// </summary>
            public ExtendedProperties ExtPropsValue => new(ExtProps);
        }
        /// <summary>
        /// Reads named settings out of one text such as "ColWidths=80,120;ReadOnly=1". Each
        /// property looks up its own key through GetExtPropsValue and converts the text.
        /// </summary>
        public class ExtendedProperties 
        {
            /// <summary>
            /// Set once by the constructor and never changed, so every property reads the same
            /// text.
            /// </summary>
            private readonly string _extProps;
            public ExtendedProperties(string extProps)
            {
                _extProps = extProps;
            }
            /// <summary>
            /// List properties split the found value on commas. For "ColWidths=80,120", ColWidths
            /// gives ["80","120"]. When the chain yields null, ?? [] returns a new empty list.
            /// </summary>
            public List<string> DsCols => GetExtPropsValue(nameof(DsCols)).Iff(string.Empty, null)?.Split(',')?.ToList()??[]; 
            public List<string> KamaCols => GetExtPropsValue(nameof(KamaCols)).Iff(string.Empty, null)?.Split(',')?.ToList()??[]; 
            public List<string> DateCols => GetExtPropsValue(nameof(DateCols)).Iff(string.Empty, null)?.Split(',')?.ToList()??[];
            public List<string> ColWidths => GetExtPropsValue(nameof(ColWidths)).Iff(string.Empty, null)?.Split(',')?.ToList()??[];
            public List<string> ColTypes => GetExtPropsValue(nameof(ColTypes)).Iff(string.Empty, null)?.Split(',')?.ToList()??[]; 
            public List<string> IsLookUps => GetExtPropsValue(nameof(IsLookUps)).Iff(string.Empty, null)?.Split(',')?.ToList()??[]; 
            public List<string> ReadOnlyCols => GetExtPropsValue(nameof(ReadOnlyCols)).Iff(string.Empty, null)?.Split(',')?.ToList()??[];
            public List<string> ColGroups => GetExtPropsValue(nameof(ColGroups)).Iff(string.Empty, null)?.Split(',')?.ToList()??[];
            public List<string> ColColors => GetExtPropsValue(nameof(ColColors)).Iff(string.Empty, null)?.Split(',')?.ToList()??[];
            /// <summary>
            /// Bool properties pass the found text through ToBool with false as the fallback
            /// argument.
            /// </summary>
            public bool NumberOny => GetExtPropsValue(nameof(NumberOny)).ToBool(false); 
            public string EditMask => GetExtPropsValue(nameof(EditMask)); 
            public string PopupMenu => GetExtPropsValue(nameof(PopupMenu)); 
            public string KeyField => GetExtPropsValue(nameof(KeyField)); 
            public string ObjName => GetExtPropsValue(nameof(ObjName)); 
            public string ShortCut => GetExtPropsValue(nameof(ShortCut)); 
            public bool ShowHint => GetExtPropsValue(nameof(ShowHint)).ToBool(false); 
            public string Hint => GetExtPropsValue(nameof(Hint)); 
            public string DropDownMenu => GetExtPropsValue(nameof(DropDownMenu)); 
            public string LPos => GetExtPropsValue(nameof(LPos)); 
            public string FontColor => GetExtPropsValue(nameof(FontColor)); 
            public string Color => GetExtPropsValue(nameof(Color)); 
            public string FontStyle => GetExtPropsValue(nameof(FontStyle)); 
            /// <summary>
            /// Besides ToBool, the exact lowercase text "true" also makes Checked true.
            /// </summary>
            public bool Checked => GetExtPropsValue(nameof(Checked)).ToBool(false) || GetExtPropsValue(nameof(Checked)) == "true"; 
            public bool HasReport => GetExtPropsValue(nameof(HasReport)).ToBool(false) || GetExtPropsValue(nameof(HasReport)) == "true"; 
            public bool ReadOnly => GetExtPropsValue(nameof(ReadOnly)).ToBool(false); 
            public bool MultiSelect => GetExtPropsValue(nameof(MultiSelect)).ToBool(false); 
            /// <summary>
            /// The text goes through ToInt with 1 as its fallback argument before ToBool.
            /// </summary>
            public bool HasIndicator => GetExtPropsValue(nameof(HasIndicator)).ToInt(1).ToBool(false); 
            public bool Numeric => GetExtPropsValue(nameof(Numeric)).ToBool(false); 
            public bool IsKama => GetExtPropsValue(nameof(IsKama)).ToBool(false); 
            /// <summary>
            /// Int properties pass their fallback to ToInt: 1 for Level, 0 for ActivePageIndex, 80
            /// for LblWidth and -1 for the rest below.
            /// </summary>
            public int Level => GetExtPropsValue(nameof(Level)).ToInt(1); 
            public int ActivePageIndex => GetExtPropsValue(nameof(ActivePageIndex)).ToInt(0); 
            /// <summary>
            /// Looks up the literal key "lblWidth" rather than nameof(LblWidth). Matching
            /// lowercases both sides, so either spelling in the text matches.
            /// </summary>
            public int LblWidth => GetExtPropsValue("lblWidth").ToInt(80); 
            public int MinPanelHeight => GetExtPropsValue(nameof(MinPanelHeight)).ToInt(-1); 
            public int Index => GetExtPropsValue(nameof(Index)).ToInt(-1); 
            public int ItemIndex => GetExtPropsValue(nameof(ItemIndex)).ToInt(-1);
            public int FontSize => GetExtPropsValue(nameof(FontSize)).ToInt(-1); 
            public int Columns => GetExtPropsValue(nameof(Columns)).ToInt(-1); 
            public int ButtonWidth => GetExtPropsValue(nameof(ButtonWidth)).ToInt(-1); 
            public int ButtonHeight => GetExtPropsValue(nameof(ButtonHeight)).ToInt(-1); 
            public bool TextWithCode => GetExtPropsValue(nameof(TextWithCode)).ToBool(false); 
            public bool AutoScroll => GetExtPropsValue(nameof(AutoScroll)).ToBool(false); 
            /// <summary>
            /// True when the looked-up text equals the empty string, and otherwise follows
            /// ToBool(false).
            /// </summary>
            public bool HasImport => GetExtPropsValue(nameof(HasImport)) == "" || GetExtPropsValue(nameof(HasImport)).ToBool(false); 
            /// <summary>
            /// Splits the text on ';' and takes the first segment whose part before '=' equals the
            /// key, ignoring case through ToLower on both sides. It returns that segment's second
            /// '='-separated piece, passed through ToStringEmpty. For "A=1;b=2" and key "B", the
            /// result is "2". A key that appears twice yields its first value.
            /// </summary>
            public string GetExtPropsValue(string key)
            {
                return (_extProps.ToStringEmpty().Split(';').FirstOrDefault(x => x.Split('=')[0].ToLower() == key.ToLower())?.Split('=')[1]).ToStringEmpty();
            }
        }
        /// <summary>
        /// Keyed by a required ClassName of at most 200 characters.
        /// </summary>
        public class ObjClassModel
        {
            [Key]
            [Required]
            [MaxLength(200)]
            public string ClassName { get; set; }
            [MaxLength(255)]
            public string Remark { get; set; }
            public short? LeftPos { get; set; }
            public short? TopPos { get; set; }
            public short? HeightA { get; set; }
            public short? WidthA { get; set; }
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string KeyField { get; set; }
            [MaxLength(200)]
            [Column(TypeName = "varchar")]
            public string DbName { get; set; }
            /// <summary>
            /// SystemIdA is a nullable long here, whereas FunctionSqlModel.SystemIdA is a varchar
            /// string.
            /// </summary>
            public long? SystemIdA { get; set; }
            public bool? IsTableExist { get; set; }
            public bool? HasAccess { get; set; }
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string OrderField { get; set; }
        }
        /// <summary>
        /// ClassName and PropName together identify a property row, so a PropName may repeat across
        /// classes.
        /// </summary>
        public class ObjClassDetailModel
        {
            [Key]
            [Required]
            [MaxLength(200)]
            public string ClassName { get; set; }
            [Key]
            [Required]
            [MaxLength(200)]
            public string PropName { get; set; }
            [MaxLength(200)]
            public string InheritedClass { get; set; }
            [MaxLength(200)]
            public string InheritedProp { get; set; }
            [MaxLength(200)]
            public string Remark { get; set; }
            [MaxLength(300)]
            public string InitialValue { get; set; }
            [MaxLength(300)]
            public string TypeName { get; set; }
            public bool? IsRequired { get; set; }
            public bool? IsPrimeryKey { get; set; }
            public bool? IsIdentity { get; set; }
            /// <summary>
            /// FieldSize is text of at most 5 varchar characters, not a number.
            /// </summary>
            [MaxLength(5)]
            [Column(TypeName = "varchar")]
            public string FieldSize { get; set; }
            public short? OrderA { get; set; }
            public bool? IsArray { get; set; }
        }
        /// <summary>
        /// Keyed by ConstName. All five strings are required, and MasterKey and DetailKey allow up
        /// to 900 characters.
        /// </summary>
        public class ObjClassRelationModel
        {
            [Key]
            [Required]
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string ConstName { get; set; }
            [Required]
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string TblMaster { get; set; }
            [Required]
            [MaxLength(300)]
            [Column(TypeName = "varchar")]
            public string TblDetail { get; set; }
            [Required]
            [MaxLength(900)]
            [Column(TypeName = "varchar")]
            public string MasterKey { get; set; }
            [Required]
            [MaxLength(900)]
            [Column(TypeName = "varchar")]
            public string DetailKey { get; set; }
        }
        /// <summary>
        /// Adds an int RowIndex, which reads 0 unless set.
        /// </summary>
        public class ObjCustomClassRelationModel : ObjClassRelationModel
        {
            public int RowIndex { get; set; }
        }
        #region Sql Script
        /// <summary>
        /// Keyed by a short Code.
        /// </summary>
        public class FunctionTypeSqlModel
        {
            [Key]
            public short Code { get; set; }
            [Required]
            [MaxLength(200)]
            public string Name { get; set; }
        }
        /// <summary>
        /// Keyed by a long Code. TypeCode is a short, the same type as FunctionTypeSqlModel.Code.
        /// </summary>
        public class FunctionSqlModel
        {
            [Key]
            public long Code { get; set; }
            [Required]
            [MaxLength(200)]
            public string Name { get; set; }
            public short TypeCode { get; set; }
            [MaxLength(500)]
            public string Caption { get; set; }
            /// <summary>
            /// Required with no length limit.
            /// </summary>
            [Required]
            public string Script { get; set; }
            /// <summary>
            /// Stored as varchar of up to 4000, unlike the numeric SystemIdA on ObjClassModel.
            /// </summary>
            [MaxLength(4000)]
            [Column(TypeName = "varchar")]
            public string SystemIdA { get; set; }
        }
        #endregion
        /// <summary>
        /// Adds a string Type and a long __Rc to FunctionSqlModel. This is the shape
        /// SystemImporterModel.FunctionsSql holds.
        /// </summary>
        public class ScriptModel : FunctionSqlModel
        {
            public string Type { get; set; }
            public long __Rc { get; set; }
        }
        /// <summary>
        /// Adds the same Type and __Rc pair to FunctionTypeSqlModel for
        /// SystemImporterModel.FunctionTypesSql.
        /// </summary>
        public class ScriptTypeModel : FunctionTypeSqlModel
        {
            public string Type { get; set; }
            public long __Rc { get; set; }
        }
    }
}
