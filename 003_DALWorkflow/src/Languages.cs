namespace DAL.Workflow
{
    public enum Languages
    {
        Arabic = 1,
        English = 2,
    }
}
