namespace DAL.Workflow
{
    /// <summary>
    /// HealthCertificateTypeCode of a health certificate request: a new card or a change of one.
    /// </summary>
    public enum HealthCertificateTypeEnum
    {
        Add = 1,
        Edit = 2
    }
}
