/*
 * Adds a full list read of permission types to the generic int-keyed repository.
 */
using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ITimePermissionsTypeRepo : IGenericRepository<TimePermissionsType, int>
    {
        List<TimePermissionsType> GetAllPermissionsTypes();
    }
}
