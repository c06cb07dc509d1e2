namespace DAL.Workflow
{
    public enum Languages
    {
        Arabic = 1,
        English = 2,
        // Other names the code gives the same two languages.
        Ar = Arabic,
        ar_EG = Arabic,
        en_US = English,
    }
}
