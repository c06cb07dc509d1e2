using AutoMapper;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The maps between entities, DAL models and DTOs that the services call.
    /// </summary>
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            // Maps: one line per pair the services map, grouped by area.
        }
    }
}
