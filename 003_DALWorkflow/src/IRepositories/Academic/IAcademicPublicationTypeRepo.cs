/*
 * Declares a generic repository interface that currently declares no members.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicPublicationTypeRepo<TAcademicPublicationType>
    {
    }
}
