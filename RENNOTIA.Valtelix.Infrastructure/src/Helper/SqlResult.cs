/*
 * Carries SQL text together with its named parameter values as one result.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Infrastructure.Helper {

    public class SqlResult {
        public string Sql { get; set; }
        public Dictionary<string, object> Parameters { get; set; }
    }
}
