/*
 * Declares loading a vehicle request's master record by id and saving edits.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IVehicleRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(VehiclesRequest entity);
    }
}
