/*
 * Implements IAcademicCourseLevelAppService with an empty body: no fields, constructor or methods.
 */
using BLL.Workflow._IAppServices.Academic;

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicCourseLevelAppService : IAcademicCourseLevelAppService
    {
    }
}
