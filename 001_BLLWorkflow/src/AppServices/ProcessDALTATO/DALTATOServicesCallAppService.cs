using BLL.Workflow._IAppServices.ProcessDALTATO;
using DALTATO.Services;
using Models.Workflow.ProcessDALTATO;

namespace BLL.Workflow.AppServices.ProcessDALTATO
{
    /// <summary>
    /// Runs a service of the maker's services server (published at ErpPublishURL).
    /// </summary>
    public class DALTATOServicesCallAppService : ISSTServicesCallAppService
    {
        public void DALTATOServicesExec(DALTATOServicesDto dto)
        {
            new DALTATOServicesClient(ApplicationContext.AppConfiguration.ErpPublishURL).Execute(dto.ServiceName, dto.Parameters);
        }
    }
}
