namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IkeepingTypesRepo
    {
    }
}
