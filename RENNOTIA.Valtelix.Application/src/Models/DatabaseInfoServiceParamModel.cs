/*
 * Describes a database host for a service call; every field, including the counts and the size, is
 * held as a string.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class DatabaseInfoServiceParamModel
    {
        public string DatabaseCount { get; set; }
        public string DatabaseSize { get; set; }
        public string UserCount { get; set; }
        public string Name { get; set; }
        public string HostName { get; set; }
        public string CpuSerial { get; set; }
        public string Ip { get; set; }
    }
}
