/*
 * Reads configuration parameters by a single key, by a list of keys (as a key-to-value map or a
 * plain value list), or by category id.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IConfigParametersRepo
    {
        /// <summary>
        /// Returns object, so callers must cast the value themselves.
        /// </summary>
        object GetConfigParameterValueByKey(string key);
        Dictionary<string, string> GetByIdz(List<string> configKeys);
        List<string> GetConfigValueLstByIdz(List<string> configKeys);
        List<ConfigParameter> GetByCategory(int categoryId);
    }
}
