/*
 * Holds process-wide state in static fields: server identity strings, configuration values, online
 * users, scheduled user tasks grouped by database name, reservations, document locks and printers.
 * The task map is private. The methods below add, remove and update its entries under
 * _userTaskSync, and UserTask exposes the same map read-only. The nested DocumentManager changes
 * DocumentLock under _documentLockSync. Online users keyed by session go through the
 * ConcurrentDictionary helpers at the end, which ignore empty session ids.
 */
using System.Collections.Concurrent;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Utils
{
    /// <summary>
    /// Process-wide registries shared by every request; apart from the two ConcurrentDictionary
    /// fields, these collections have no locking of their own. The methods below change the
    /// scheduled tasks and the document locks under a lock.
    /// </summary>
    public class StaticManager
    {
        /// <summary>
        /// Maps a database name to its scheduled tasks; as a private field it is reached only
        /// through the methods below and, read-only, through UserTask.
        /// </summary>
        private static Dictionary<string, List<ScheduledUserTaskDto>> _userTask = [];
        private static readonly object _userTaskSync = new();
        private static readonly object _documentLockSync = new();
        public static string ServerCpuId;
        public static string ServerMacAddres;
        public static string LastLogDate;
        public static ConcurrentDictionary<string, string> ConfigList = new();

        public static readonly Dictionary<string, OnlineUserModel> OnlineUsers = [];
        public static readonly ConcurrentDictionary<string, OnlineUserModel> OnlineUsersBySession = new();

        public static IReadOnlyDictionary<string, List<ScheduledUserTaskDto>> UserTask => _userTask;
        public static List<ReserveModel> ReserveList = [];
        public static List<DocumentLockModel> DocumentLock = [];

        public static Dictionary<string, string> PrinterList = [];

        public class DocumentManager
        {
            /// <summary>
            /// Removes every lock held by the session and always returns true; the return inside
            /// the lambda only ends that ForEach step. ToList copies the matches first, so
            /// DocumentLock is not changed while it is being enumerated.
            /// </summary>
            public static bool RemoveLockBySessionId(string sessionId)
            {
                lock (_documentLockSync)
                DocumentLock
                    .Where(d => d.SessionId == sessionId)
                    .ToList()
                    .ForEach(x =>
                    {
                        DocumentLock.Remove(x);
                        return;
                    });
                return true;
            }

            public static void AddLock(DocumentLockModel documentLock)
            {
                lock (_documentLockSync)
                    DocumentLock.Add(documentLock);
            }

            public static void ClearLocks()
            {
                lock (_documentLockSync)
                    DocumentLock.Clear();
            }
            public static void ClearLocks(string sessionId)
            {
                lock (_documentLockSync)
                    DocumentLock.RemoveAll(d => d.SessionId == sessionId);
            }
            /// <summary>
            /// With a non-empty serial it returns a new list of that serial's locks; otherwise it
            /// returns the shared DocumentLock list itself.
            /// </summary>
            public static List<DocumentLockModel> GetAllLockedDocument(string LockSerial)
            {
                if (LockSerial.IsNotEmpty())
                    lock (_documentLockSync)
                        return DocumentLock.Where(x => x.LockSerial == LockSerial).ToList();

                return DocumentLock;
            }

            /// <summary>
            /// Removes the locks whose session, objectName, sanadCode and lockSerial all match the
            /// arguments.
            /// </summary>
            public static void RemoveByDocumentCode(string sessionId, string objectName, string sanadCode, string lockSerial)
            {
                lock (_documentLockSync)
                if (DocumentLock.Any())
                    DocumentLock
                            .Where(d => (d.SessionId == sessionId) && (d.ObjectName == objectName) && (d.SanadCode == sanadCode) && (d.LockSerial == lockSerial))
                            .ToList()
                            .ForEach(x =>
                            {
                                DocumentLock.Remove(x);
                                return;
                            });
            }

        }

        /// <summary>
        /// Appends the tasks to the database's list. When no list exists yet, the given list object
        /// itself becomes that database's entry.
        /// </summary>
        public static void AddToUserTask(List<ScheduledUserTaskDto> userTasks, string databaseName)
        {
            lock (_userTaskSync)
            {
                // A missing database yields the default pair, whose Key is null.
                var userTaskList = _userTask.FirstOrDefault(x => x.Key == databaseName);
                if (userTaskList.Key.IsEmpty())
                {
                    _userTask.Add(databaseName, userTasks);
                }
                else
                {
                    userTaskList.Value.AddRange(userTasks);
                }
            }
        }

        /// <summary>
        /// Removes the first task with the code, and does nothing when the database or the code is
        /// absent.
        /// </summary>
        public static void DeleteFromUserTask(int code, string databaseName)
        {
            lock (_userTaskSync)
            {
                var userTaskList = _userTask.FirstOrDefault(x => x.Key == databaseName);
                if (userTaskList.Key.IsEmpty())
                    return;
                var userTask = userTaskList.Value.FirstOrDefault(x => x.Code == code);
                if (userTask == null)
                    return;
                userTaskList.Value.Remove(userTask);
            }
        }

        /// <summary>
        /// Records the last run time and the minute interval on the stored task; the task must
        /// exist, because FindUserTask returns null for an unknown code.
        /// </summary>
        public static void SetNextExecutionUserTask(int code, string databaseName, string lastExecutionDateTimeLocal, int nextExecutionMinutesCount)
        {
            lock (_userTaskSync)
            {
                var userTask = FindUserTask(code, databaseName);
                userTask.LastExecutionDateTimeLocal = lastExecutionDateTimeLocal;
                userTask.NextExecutionMinutesCount = nextExecutionMinutesCount;
            }
        }

        /// <summary>
        /// First throws InvalidOperationException for an unknown database; an unknown code gives
        /// null.
        /// </summary>
        public static ScheduledUserTaskDto FindUserTask(int code, string databaseName)
        {
            lock (_userTaskSync)
                return _userTask.First(x => x.Key == databaseName).Value.Find(x => x.Code == code);
        }

        /// <summary>
        /// Replaces the task that has the same code with the given one, which ends up last in the
        /// list. The nested calls take _userTaskSync again, which lock allows on the same thread.
        /// </summary>
        public static void UpdateUserTask(ScheduledUserTaskDto userTask, string databaseName)
        {
            lock (_userTaskSync)
            {
                DeleteFromUserTask(userTask.Code, databaseName);
                var userTaskList = _userTask.FirstOrDefault(x => x.Key == databaseName);
                if (userTaskList.Key.IsEmpty())
                {
                    AddToUserTask([userTask], databaseName);
                }
                else
                {
                    userTaskList.Value.Add(userTask);
                }
            }
        }

        public static ApplicationConfigModel<ConfigModel> ApplicationConfig => ConfigManager<ConfigModel>.ApplicationConfig;

        /// <summary>
        /// Ignores empty session ids and null models; an existing entry is overwritten.
        /// </summary>
        public static void AddOrUpdateOnlineUserBySession(string sessionId, OnlineUserModel model)
        {
            if (sessionId.IsEmpty() || model == null)
                return;
            OnlineUsersBySession.AddOrUpdate(sessionId, model, (_, _) => model);
        }

        /// <summary>
        /// An empty session id returns false with a null model, without a lookup.
        /// </summary>
        public static bool TryGetOnlineUserBySession(string sessionId, out OnlineUserModel model)
        {
            if (sessionId.IsEmpty())
            {
                model = null;
                return false;
            }
            return OnlineUsersBySession.TryGetValue(sessionId, out model);
        }

        /// <summary>
        /// Returns true only when an entry was removed.
        /// </summary>
        public static bool RemoveOnlineUserBySession(string sessionId)
        {
            if (sessionId.IsEmpty())
                return false;
            return OnlineUsersBySession.TryRemove(sessionId, out _);
        }
    }
}
