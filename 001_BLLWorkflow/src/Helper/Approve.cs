namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A resignation signature's Turn: taken (1) or not its turn yet (2).
    /// </summary>
    public enum Approve
    {
        Taken = 1,
        NotPendingYourTurn = 2
    }
}
