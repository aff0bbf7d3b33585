/*
 * Reads configuration data from SQL Server through extension methods on an open SqlConnection: a
 * user's score, the list of top-level systems, a full export bundle for one system, and the SQL
 * modules that depend on that system's tables. GetSystemDetailAsync does most of the work. It runs
 * a fixed sequence of queries in which later queries filter on ids collected by earlier ones, so
 * the order of its steps matters. It fills one SystemImporterModel whose dictionaries are keyed by
 * composite strings. Database names are inserted into the SQL text, and string id lists are quoted
 * through ToSqlInList.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utils;
using static Utils.SystemSyncModel;

namespace Utils
{
    /// <summary>
    /// Stateless helpers; every method builds its SQL text, runs it through DataAccess on the
    /// caller's connection and maps the rows to models, so nothing is shared between calls.
    /// </summary>
    public static class SharedDataModule
    {
        /// <summary>
        /// Returns total credit minus total debit over the active ERM_Scores rows of every user
        /// whose MobileNo matches; more than one matching user means their scores are pooled.
        /// </summary>
        public static async Task<long> GetUserScore(this SqlConnection sqlConnection, string mobileNo)
        {
            // The isnull wrappers turn an empty sum into 0, so a number with no users or no active
            // rows yields 0 rather than NULL.
            var query = $@"
            select isnull(sum(Credit),0) - isnull(sum(Debit),0) 
            from ERM_Scores 
            where ToUser in (
                                select UserCode 
                                from Gn_Web_Users 
                                where MobileNo = @MobileNo
                            )
            and IsActive=1
            ";
            var result = await DataAccess.GetSqlResultAsync(sqlConnection, query, new
            {
                MobileNo = mobileNo
            });
            return result.ToLong(0);
        }

        /// <summary>
        /// Lists enabled root systems (no ParentId) with Id above 100000, ordered by their index
        /// column; the three state columns are selected only when isProductionDataBase is true.
        /// </summary>
        public static async Task<List<SystemMenuModel>> GetSystemsAsync(this SqlConnection sqlConnection,string dbName,bool isProductionDataBase, int? systemId = null)
        {
            // LastFormModifiedOn is only an alias of the system's own ModifiedOn here. The Id
            // filter is added only when systemId.ToInt(-1) is greater than zero, and the value is
            // written straight into the text rather than passed as a parameter.
            var query = $@"
            SELECT S.Id
                  ,S.SystemName
                  ,S.ModifiedOn
                  ,LastFormModifiedOn = S.ModifiedOn
                {(isProductionDataBase?@",S.ProjectState
                  ,S.LockState
                  ,S.PublishDate":"")}
            FROM {dbName}.dbo.GN_SystemsDefine S WITH(NOLOCK)
            WHERE ParentId IS NULL
                AND S.ID > 100000 
                AND S.Enable = 1
                {(systemId.ToInt(-1) > 0 ? $"AND S.ID = {systemId}" : "")}
            ORDER BY S.[index]
            ";              

            return await DataAccess.GetTempDataSetAsync<SystemMenuModel>(sqlConnection, query);
        }

        /// <summary>
        /// Collects everything that belongs to one system: menus, forms and the forms they open,
        /// services, mappers, events, entity settings, classes, errors and SQL scripts. Each step
        /// reads keys gathered by the steps before it.
        /// </summary>
        public static async Task<SystemImporterModel> GetSystemDetailAsync(this SqlConnection sqlConnection, string dbName, int systemId)
        {
            // Dictionaries with null values serve as ordered sets: functionList gathers service
            // codes from menu rows, and entityNameList gathers entity names taken from forms.
            var functionList = new Dictionary<int, string>();
            var entityNameList = new Dictionary<string, string>();

            var importModel = new SystemImporterModel();
            // The second UNION ALL branch adds the system's own root row. Its literal NULLs pad it
            // to the fifteen columns it must match by position with Fn_Gn_GetMenuFullList's
            // result.
            var query = $@"
            SELECT * 
            FROM {dbName}.dbo.Fn_Gn_GetMenuFullList(@SystemId)
            UNION ALL 
            SELECT id, 
                   ParentId, 
                   SystemName, 
                   NULL, 
                   NULL, 
                   Enable, 
                   NULL,
                   ModifiedOn, 
                   NULL,
                   NULL,                   
                   NULL, 
                   NULL, 
                   NULL, 
                   NULL,
                   NULL
            FROM {dbName}..GN_SystemsDefine 
            WHERE id = @SystemId
            ";

            // Wrapping the tree in a join back to GN_SystemsDefine gives full D.* rows plus the
            // three service ids from the tree. Tree rows whose Id has no GN_SystemsDefine row are
            // dropped by the inner join.
            query = $@"
            SELECT D.*, 
                   T.AddSrvId, 
                   T.EditSrvId, 
                   T.DelSrvId 
            FROM (
                    {query}
                 )T 
            INNER JOIN {dbName}..GN_SystemsDefine D On D.Id = T.Id
            ";

            var systems = await DataAccess.GetTempDataSetAsync<SystemMenuModel>(sqlConnection, query, new
            {
                SystemId = systemId
            });

            // The first row seen for each form id and menu id wins. Form ids get a null
            // placeholder that is replaced once the form rows are loaded.
            foreach (var item in systems)
            {
                if (item.FormId.IsNotEmpty() && !importModel.FormIds.ContainsKey(item.FormId))
                {
                    importModel.FormIds.Add(item.FormId, null);
                }

                if (!importModel.MenuIds.ContainsKey(item.Id.ToString()))
                {
                    importModel.MenuIds.Add(item.Id.ToString(), item);
                }

                if (item.AddSrvId.HasValue && !functionList.ContainsKey(item.AddSrvId.Value))
                {
                    functionList.Add(item.AddSrvId.Value, null);
                }

                if (item.EditSrvId.HasValue && !functionList.ContainsKey(item.EditSrvId.Value))
                {
                    functionList.Add(item.EditSrvId.Value, null);
                }

                if (item.DelSrvId.HasValue && !functionList.ContainsKey(item.DelSrvId.Value))
                {
                    functionList.Add(item.DelSrvId.Value, null);
                }
            }

            // For system 100385 every collected form seeds the search for opened forms; for any
            // other system the form F217B is left out of the seed, compared without case. It is
            // still listed as known, so it is never added as an opened form.
            var formIdts = (systemId == 100385) ? ToSqlInList(importModel.FormIds.Keys)
            : ToSqlInList(importModel.FormIds.Keys.Where(x => x.ToLower() != ("F217B").ToLower()));



            // Recursive search for forms opened from known forms through command handlers of type
            // 0 to 3 whose ShowFormId is neither NULL nor '0'. The anchor is depth 1 and a row
            // recurses only while its parent's depth is below 4. For example, menu form A opens B
            // (depth 1), B opens C (2), C opens D (3), D opens E (4), and forms opened by E are
            // not followed. Forms already in the menu are skipped at every level, and DISTINCT
            // collapses forms reached by several paths.
            query = $@"
            WITH TreeRecCTE (FormId, Deph) AS 
            (
                SELECT ShowFormId, 1 
                  FROM {dbName}..Gn_CommandHandelers 
                 WHERE CommandType IN (1,0,2,3) 
                       AND NULLIF(ShowFormId, '0') IS NOT NULL 
                       AND ShowFormId NOT IN ('{ToSqlInList(importModel.FormIds.Keys)}') 
                       AND FormId IN ('{formIdts}')

                UNION ALL

	            SELECT ShowFormId, Parent.Deph + 1 
	              FROM {dbName}..Gn_CommandHandelers C
	             INNER JOIN TreeRecCTE AS Parent ON C.FormId = Parent.FormId 
	             WHERE CommandType IN (1,0,2,3) 
		               AND NULLIF(ShowFormId, '0') IS NOT NULL
                       AND Parent.Deph < 4
                       AND ShowFormId NOT IN ('{ToSqlInList(importModel.FormIds.Keys)}') 
            )
            SELECT DISTINCT FormId 
                       FROM TreeRecCTE
            ";

            var exFormIds = await DataAccess.GetTempDataSetAsync<string>(sqlConnection,query);
            // Newly found forms join the same set as menu forms, so every later query that filters
            // on form ids covers them too.
            foreach (var item in exFormIds.Where(x => x.IsNotEmpty()).ToList())
            {
                if (!importModel.FormIds.ContainsKey(item))
                {
                    importModel.FormIds.Add(item, null);
                }
            }

            query = $@"
            SELECT ID, 
                   FormTitle, 
                   FormCodeN, 
                   FormObjsN, 
                   AddSrvId, 
                   EditSrvId, 
                   DelSrvId, 
                   TblName, 
                   KeyFields, 
                   Height, 
                   Width, 
                   SqlReport, 
                   SearchSql, 
                   PreLoadSql,
                   StarterItem, 
                   CheckScript, 
                   WebScript, 
                   WebOnRefresh,                  
                   ExtColsSql, 
                   CodeModel, 
                   CanAdd, 
                   CanEdit, 
                   CanDel, 
                   CanReport, 
                   CanSave, 
                   CanExport, 
                   EntityNames, 
                   Systemic, 
                   NoClose,
                   ModifiedOn,
                   ModifierUid,
                   IsPortalDisplay,
                   IsWebDesigner
            FROM {dbName}..Gn_Forms 
            WHERE Id IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            // The placeholders are cleared and rebuilt from the loaded rows. From here on FormIds
            // holds only ids that exist in Gn_Forms, each mapped to its FormModel. A duplicate Id
            // would make Add throw.
            var forms = await DataAccess.GetTempDataSetAsync<FormModel>(sqlConnection, query);
            importModel.FormIds.Clear();
            foreach (var item in forms)
            {
                importModel.FormIds.Add(item.Id, item);
            }

            // Loads a service if any of these holds: a menu row names it, it belongs to a
            // framework of one of the collected menu ids, or a loaded form uses it as its add,
            // edit or delete service. Menu ids are numeric strings and are joined without quotes.
            query = $@"
            SELECT * 
            FROM {dbName}..Gn_Functions 
            WHERE   Code IN ({functionList.Keys.ToList().JoinNullIf(",")})
                    OR FrameWork IN (
                                      SELECT Code 
                                      FROM {dbName}..Gn_FrameWork 
                                      WHERE SystemId IN ({string.Join(",",importModel.MenuIds.Keys.ToList())})
                                    )
                    OR Code IN ( 
                                 SELECT AddSrvId 
                                 FROM {dbName}..Gn_Forms 
                                 WHERE Id IN ('{ToSqlInList(importModel.FormIds.Keys)}')
                                 UNION
                                 SELECT EditSrvId 
                                 FROM {dbName}..Gn_Forms 
                                 WHERE Id IN ('{ToSqlInList(importModel.FormIds.Keys)}')
                                 UNION
                                 SELECT DelSrvId 
                                 FROM {dbName}..Gn_Forms 
                                 WHERE Id IN ('{ToSqlInList(importModel.FormIds.Keys)}')
                               )
            ";

            var functions = await DataAccess.GetTempDataSetAsync<FunctionModel>(sqlConnection, query);
            // Dictionary.Add throws on a repeated key, so each query below assumes its key columns
            // are unique in the rows it returns.
            foreach (var item in functions)
            {
                importModel.FuncIds.Add(item.Code.ToString(), item);
            }

            query = $@"
            SELECT Id, 
                   FormId, 
                   DefValue, 
                   ObjName, 
                   FieldName, 
                   TblName, 
                   Formula, 
                   LookUpSql, 
                   Remark, 
                   LevelA, 
                   DynCaption, 
                   DynVisible, 
                   FieldOption, 
                   WebMethods, 
                   DynEnable 
            FROM {dbName}..Gn_ObjectMapper 
            WHERE FormId IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var objectMpapers = await DataAccess.GetTempDataSetAsync<ObjectMapperModel>(sqlConnection, query);
            foreach (var item in objectMpapers)
            {
                importModel.Mappers.Add(item.Id.ToString(), item);
            }

            // EntityNames is a comma-separated field. Each piece is used exactly as split, without
            // trimming, so "A, B" yields the keys "A" and " B".
            query = $@"
            SELECT EntityNames 
            FROM {dbName}..Gn_Forms 
            WHERE Id IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var entityNames = await DataAccess.GetTempDataSetAsync<string>(sqlConnection, query);
            foreach (var item in entityNames.Where(x => x.IsNotEmpty()).ToList())
            {
                var names = item.Split(",");
                for (int i = 0; i < names.Length; i++)
                {
                    var entityName = names[i];
                    if (!entityNameList.ContainsKey(entityName))
                    {
                        entityNameList.Add(entityName, null);
                    }
                }
            }

            // Must run after FuncIds is filled: it takes the frameworks of the system's menus plus
            // the frameworks of every service already loaded.
            query = $@"
            SELECT Code, 
                   SystemId, 
                   ParentCode, 
                   Name, 
                   ParentDesc, 
                   Tozihat
            FROM   {dbName}..Gn_FrameWork 
            WHERE  SystemId IN ({string.Join(",", importModel.MenuIds.Keys.ToList())})
                   OR Code IN (
                                 SELECT FrameWork
                                 FROM {dbName}..Gn_Functions 
                                 WHERE Code IN ('{string.Join("','", importModel.FuncIds.Keys.ToList())}')
                               )
            ";

            var frameWorks = await DataAccess.GetTempDataSetAsync<FrameWorkModel>(sqlConnection, query);
            foreach (var item in frameWorks)
            {
                importModel.FrameWorks.Add(item.Code.ToString(), item);
            }

            query = $@"
            SELECT  FormId, 
                    Name, 
                    CommandType, 
                    CommandScript, 
                    ShowFormId, 
                    CommandCtrl,  
                    ParamCtrl1,
                    Param1, 
                    ParamCtrl2, 
                    Param2, 
                    ParamCtrl3, 
                    Param3, 
                    ParamCtrl4,     
                    Param4, 
                    ParamCtrl5, 
                    Param5, 
                    ParamCtrl6, 
                    Param6, 
                    FinalMessage, 
                    RefreshAfter, 
                    Waite4Commit, 
                    OnSucessClose, 
                    MultiSelParam, 
                    Title, 
                    OtherFields, 
                    ActiveLevel,
                    ParamCtrl7,
                    Param7, 
                    ParamOutCtrl, 
                    ParamOutField, 
                    ReportGroup, 
                    NextEventName,                    
                    ElseEventName,
                    EventType,
                    EventOrder,
                    DynParams, 
                    DynParamsOut, 
                    CommandMenu                             
            FROM {dbName}..Gn_CommandHandelers 
            WHERE FormId IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var events = await DataAccess.GetTempDataSetAsync<EventModel>(sqlConnection, query);
            foreach (var item in events)
            {
                // Events are keyed by form and handler name, e.g. form "F1" with handler "Save"
                // gives "F1_Save".
                importModel.Events.Add(item.FormId + "_" + item.Name, item);
            }

            // Entity controls and save events are filtered by the entity names gathered from the
            // forms' EntityNames. Control keys join object and field with a semicolon.
            query = $@"
            SELECT ObjName, 
                   FieldName, 
                   FieldOption, 
                   LookUpSql, 
                   DefaultValue, 
                   EditMask, 
                   OrderA 
            FROM {dbName}..Gn_EntityControl 
            WHERE ObjName IN ('{ToSqlInList(entityNameList.Keys)}')
            ";

            var entityControls = await DataAccess.GetTempDataSetAsync<EntityControlModel>(sqlConnection, query);
            foreach (var item in entityControls)
            {
                importModel.EntityCs.Add(item.ObjName + ";" + item.FieldName, item);
            }

            query = $@"
            SELECT EntityName,
                   LoadSql 
            FROM {dbName}..Gn_EntitySaveEvents 
            WHERE EntityName IN ('{ToSqlInList(entityNameList.Keys)}')
            ";

            var enterySaveEvents = await DataAccess.GetTempDataSetAsync<EntitySaveEventModel>(sqlConnection, query);
            foreach (var item in enterySaveEvents)
            {
                // Keyed by entity name alone, so each entity may have only one save-event row
                // here.
                importModel.SaveEvents.Add(item.EntityName, item);
            }

            query = $@"
            SELECT FormId, 
                   UiControl, 
                   ObjName, 
                   FieldName 
            FROM {dbName}..Gn_FormControlMapper 
            WHERE FormId IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var formControlMappers = await DataAccess.GetTempDataSetAsync<FormControlMapperModel>(sqlConnection, query);
            foreach (var item in formControlMappers)
            {
                // Key is form, object and field joined by underscores, e.g. "F1_Person_Name".
                importModel.CtrlMappers.Add(item.FormId + "_" + item.ObjName + "_" + item.FieldName, item);
            }

            // The inner select only repeats the codes already in FuncIds that still exist in
            // Gn_Functions, so the result is the parameters of the loaded services, keyed by code
            // and parameter name.
            query = $@"
            SELECT *
            FROM {dbName}..Gn_FunctionParams 
            WHERE CodeFunc IN (
                                SELECT Code 
                                FROM {dbName}..Gn_Functions 
                                WHERE Code IN ('{string.Join("','", importModel.FuncIds.Keys.ToList())}')
                              )
            ";

            var functionParams = await DataAccess.GetTempDataSetAsync<FunctionParamModel>(sqlConnection, query);
            foreach (var item in functionParams)
            {
                importModel.FuncParams.Add(item.CodeFunc.ToString() + "_" + item.NameParam, item);
            }

            query = $@"
            SELECT Id, 
                   FormID, 
                   Container, 
                   componentName, 
                   ObjClassName, 
                   DefValue, 
                   Validation, 
                   LookupItems,
                   LookupCodes, 
                   ExtProps, 
                   Caption, 
                   CtrlHeight, 
                   CtrlWidth, 
                   CtrlLeft, 
                   CtrlTop, 
                   CtrlEnabled,
                   CtrlVisible, 
                   TabOrder, 
                   Anchors 
            FROM {dbName}..Gn_FormObjects 
            WHERE FormId IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var formObjects = await DataAccess.GetTempDataSetAsync<FormObjectModel>(sqlConnection, query);
            foreach (var item in formObjects)
            {
                importModel.Objects.Add(item.Id.ToString(), item);
            }

            query = $@"
            SELECT FormId, 
                   LevelA, 
                   SqlLevel, 
                   Caption, 
                   KeyFieldName, 
                   RefFieldName,
                   NameField, 
                   MainTable, 
                   DefSort, 
                   LevelColor 
            FROM {dbName}..Gn_FormLevelProps 
            WHERE FormId IN ('{ToSqlInList(importModel.FormIds.Keys)}')
            ";

            var levelProps = await DataAccess.GetTempDataSetAsync<FormLevelPropModel>(sqlConnection, query);
            foreach (var item in levelProps)
            {
                importModel.LevelProps.Add(item.FormId + "_" + item.LevelA.ToString(), item);
            }

            // Errors are taken only for the requested system id, not for subsystems or menus.
            query = $@"
            SELECT SystemId, 
                   ErrorNumber, 
                   ErrorMessage
            FROM {dbName}..Gn_Errors 
            WHERE SystemId = {systemId}
            ";

            var errors = await DataAccess.GetTempDataSetAsync<ErrorModel>(sqlConnection, query);
            foreach (var item in errors)
            {
                importModel.Errors.Add(item.SystemId + "_" + item.ErrorNumber, item);
            }

            // Classes, their details and their foreign keys are matched by SystemIdA through the
            // @SystemId parameter. Details and relations are limited to classes of this system,
            // and relations only through their master table. These three lists are stored as
            // returned, with no key.
            query = @"
            SELECT * 
            FROM " + dbName + @"..Gn_ObjClasses 
            WHERE SystemIdA = @SystemId
            ";

            var objClasses = await DataAccess.GetTempDataSetAsync<ObjClassModel>(sqlConnection, query, new
            {
                @SystemId = systemId
            });
            importModel.ObjClasses = objClasses;

            query = $@"
            SELECT * 
            FROM {dbName}..Gn_ObjClassDetail
            WHERE ClassName IN (
                                 SELECT ClassName 
                                 FROM {dbName}..Gn_ObjClasses 
                                 WHERE SystemIdA = @SystemId
                               )
            ";

            var objClassDetail = await DataAccess.GetTempDataSetAsync<ObjClassDetailModel>(sqlConnection, query, new
            {
                @SystemId = systemId
            });
            importModel.ObjClassDetails = objClassDetail;

            query = $@"
            SELECT * 
            FROM {dbName}..Gn_ObjForeignKey 
            WHERE TblMaster IN (
                                 SELECT ClassName 
                                 FROM {dbName}..Gn_ObjClasses 
                                 WHERE SystemIdA = @SystemId
                               )
            ";

            var objClassReation = await DataAccess.GetTempDataSetAsync<ObjClassRelationModel>(sqlConnection, query, new
            {
                @SystemId = systemId
            });
            importModel.ObjClassRelations = objClassReation;

            // SystemIdA holds either NULL, meaning shared by all systems, or a comma list. Padding
            // both sides with commas makes the LIKE match whole entries: for "12,345" and systemId
            // 12, ",12,345," contains ",12,", while systemId 1 finds no ",1,". Each script query
            // adds a literal Type column naming its kind.
            query = $@"
            SELECT *, Type='Function' 
              FROM {dbName}..DG_Functions
             WHERE SystemIdA Is NULL OR ',' + SystemIdA + ',' LIKE '%,{systemId},%'
            ";

            var functionsSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = $@"
            SELECT *, Type='Procedure' 
              FROM {dbName}..DG_StoredProcedures
             WHERE SystemIdA Is NULL OR ',' + SystemIdA + ',' LIKE '%,{systemId},%'
            ";

            var procedureSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = $@"
            SELECT *, Type='View' 
              FROM {dbName}..DG_Views
             WHERE SystemIdA Is NULL OR ',' + SystemIdA + ',' LIKE '%,{systemId},%'
            ";

            var viewSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = $@"
            SELECT *, Type='Trigger' 
              FROM {dbName}..DG_Triggers
             WHERE SystemIdA Is NULL OR ',' + SystemIdA + ',' LIKE '%,{systemId},%'
            ";

            var triggerSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            // Type tables are read in full with no system filter, each tagged with its kind.
            query = @"
            SELECT *,Type='Function' 
            FROM " + dbName + @"..DG_FunctionTypes 
            ";

            var functionsTypeSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = @"
            SELECT *,Type='Procedure' 
            FROM " + dbName + @"..DG_StoredProcedureTypes 
            ";
            var procedureTypeSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = @"
            SELECT *,Type='View' 
            FROM " + dbName + @"..DG_ViewTypes 
            ";

            var viewTypeSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            query = @"
            SELECT *,Type='Trigger' 
            FROM " + dbName + @"..DG_TriggerTypes
            ";

            var triggerTypeSql = await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query);

            // Scripts are appended in a fixed order: functions, procedures, views, triggers. The
            // type lists follow the same order.
            importModel.FunctionsSql.AddRange(functionsSql);
            importModel.FunctionsSql.AddRange(procedureSql);
            importModel.FunctionsSql.AddRange(viewSql);
            importModel.FunctionsSql.AddRange(triggerSql);

            // Only Code, Name and Type are carried over. Code is converted with ToShort(-1).
            importModel.FunctionTypesSql.AddRange(functionsTypeSql.Select(x => new ScriptTypeModel() { Code = x.Code.ToShort(-1), Name = x.Name, Type = x.Type }));
            importModel.FunctionTypesSql.AddRange(procedureTypeSql.Select(x => new ScriptTypeModel() { Code = x.Code.ToShort(-1), Name = x.Name, Type = x.Type }));
            importModel.FunctionTypesSql.AddRange(viewTypeSql.Select(x => new ScriptTypeModel() { Code = x.Code.ToShort(-1), Name = x.Name, Type = x.Type }));
            importModel.FunctionTypesSql.AddRange(triggerTypeSql.Select(x => new ScriptTypeModel() { Code = x.Code.ToShort(-1), Name = x.Name, Type = x.Type }));

            return importModel;
        }

        /// <summary>
        /// Lists the functions, procedures, views and triggers in the reference database that
        /// reference a table named by one of this system's object classes. The class list is read
        /// from Gn_ObjClasses in the database named in the query text, not from the reference
        /// database.
        /// </summary>
        public static async Task<List<ScriptModel>> GetSqlDependencies(this SqlConnection sqlConnection, string referenceDataBaseName, int systemId)
        {
            // The first branch starts from each direct referrer and expands it through
            // Fn_Gn_GetDependency. x2 adds a second level plus x1 itself, and IsNull picks the x2
            // row, else x1, else the referrer. The second branch lists the direct referrers
            // unchanged, and UNION removes rows that appear in both. The CASE maps sys.objects
            // type codes: FN, TF and IF to Function, P to Procedure, V to View, TR to Trigger.
            var query = $@"
            SELECT DISTINCT Name=IsNull(X2.Name,IsNull(x1.name,so.Name)), 
		                  Type = CASE WHEN IsNull(x2.type,IsNull(X1.type,so.type)) IN ('FN', 'TF', 'IF') THEN 'Function' 
			                          WHEN IsNull(x2.type,IsNull(X1.type,so.type)) = 'P' THEN 'Procedure' 
									  WHEN IsNull(x2.type,IsNull(X1.type,so.type)) = 'V' THEN 'View' 
									  WHEN IsNull(x2.type,IsNull(X1.type,so.type)) = 'TR' THEN 'Trigger' END
              FROM {referenceDataBaseName}.sys.objects AS so 
             INNER JOIN {referenceDataBaseName}.sys.sql_expression_dependencies AS sed 
                ON so.object_id = sed.referencing_id 
             outer apply {referenceDataBaseName}.dbo.Fn_Gn_GetDependency(so.object_id)x1 
			 outer apply (SELECT name, type FROM {referenceDataBaseName}.dbo.Fn_Gn_GetDependency(Object_id(@ReferenceDataBaseName + '..' + x1.name)) UNION SELECT x1.name, x1.type)x2
             WHERE sed.referenced_id IN (
								                SELECT Object_id('{referenceDataBaseName}..' + ClassName)
                                                FROM Talroza_SRCS..Gn_ObjClasses 
                                                WHERE SystemIdA = @SystemId
                                             )  AND so.type IN ('FN','TF','IF','P','V','TR')
             Union
			 SELECT DISTINCT so.Name, 
		                  Type = CASE WHEN so.type IN ('FN', 'TF', 'IF') THEN 'Function' 
			                          WHEN so.type = 'P' THEN 'Procedure' 
									  WHEN so.type = 'V' THEN 'View' 
									  WHEN so.type = 'TR' THEN 'Trigger' END
              FROM {referenceDataBaseName}.sys.objects AS so 
             INNER JOIN {referenceDataBaseName}.sys.sql_expression_dependencies AS sed 
                ON so.object_id = sed.referencing_id 
             WHERE sed.referenced_id IN (
								                SELECT Object_id('{referenceDataBaseName}..' + ClassName)
                                                FROM Talroza_SRCS..Gn_ObjClasses 
                                                WHERE SystemIdA = @SystemId
                                             )  AND so.type IN ('FN','TF','IF','P','V','TR')
            ";

            return await DataAccess.GetTempDataSetAsync<ScriptModel>(sqlConnection, query,
                new
                {
                    @SystemId = systemId,
                    @ReferenceDataBaseName = referenceDataBaseName
                });
        }

        /// <summary>
        /// Doubles single quotes and joins with "','"; callers supply the outer quotes. ["A",
        /// "O'B"] becomes A','O''B, which inside '...' reads 'A','O''B'. A null element passes
        /// through as null and string.Join writes it as nothing.
        /// </summary>
        private static string ToSqlInList(IEnumerable<string> values)
        {
            return string.Join("','", values.Select(x => x?.Replace("'", "''")));
        }

    }
}
