/*
 * Reads configuration key/value rows through the shared WorkflowContext, either as one raw scalar
 * from a SQL string or through LINQ queries over ConfigParameters.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.QueryExtentions;
using DALTATO.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private WorkflowContext _context;
        public ConfigParametersRepo(WorkflowContext context)
        {
            _context = context;
        }
        public object GetConfigParameterValueByKey(string key)
        {
            // Trimming the key and doubling each single quote keeps it inside the quoted SQL
            // literal.
            string query = $"SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='{key.Trim().Replace("'", "''")}'";
            return _context.GetSqlQueryScalar(query);
        }
        public Dictionary<string, string> GetByIdz(List<string> configKeys)
        {
            // Null values become empty strings and lookups ignore case, so rows whose keys differ
            // only by case make ToDictionary throw.
            return _context.ConfigParameters.Where(p => configKeys.Contains(p.ConfigKey))
                .ToDictionary(x => x.ConfigKey, x => x.ConfigValue ?? string.Empty,StringComparer.OrdinalIgnoreCase);
        }

        public List<string> GetConfigValueLstByIdz(List<string> configKeys)
        {
            // Values follow the query's row order, not the order of configKeys, and null values
            // are kept.
            return _context.ConfigParameters.Where(p => configKeys.Contains(p.ConfigKey))
                .Select(x => x.ConfigValue).ToList();
        }
        public List<ConfigParameter> GetByCategory(int categoryId)
        {
            return _context.ConfigParameters.Where(p => p.ConfigCategoryCode == categoryId).OrderBy(p => p.OrderNo).ToList();

        }
    }
}
