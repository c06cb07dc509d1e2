/*
 * Declares a single call that runs a DALTATO services operation described by its DTO.
 */
using Models.Workflow.ProcessDALTATO;

namespace BLL.Workflow._IAppServices.ProcessDALTATO
{
    public interface ISSTServicesCallAppService
    {
        void DALTATOServicesExec(DALTATOServicesDto dto);
    }
}
