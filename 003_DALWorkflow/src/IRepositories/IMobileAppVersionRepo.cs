/*
 * Reads the stored workflow mobile app version records as a materialized list.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IMobileAppVersionRepo
    {      
        List<WorkFlowMobileAppVersion> GetWorkFlowVersionNumbersList();
    }

}
