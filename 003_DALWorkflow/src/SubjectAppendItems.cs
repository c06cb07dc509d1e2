namespace DAL.Workflow
{
    public enum SubjectAppendItems
    {
        // What a template's SubjectAppendCode appends to the subject: 1 the Arabic name, 2 the English name.
        EMP_Ar = 1,
        EMP_En = 2,
        Arabic_Name = 1,
        English_Name = 2,
        LoginArabicName = 1,
        LoginEnglishName = 2,
        EmployeeArabicName = 1,
        EmployeeEnglishName = 2,
        EmployeeAr = 1,
        EmployeeEn = 2,
        Arabic = 1,
        English = 2,
        EmployeeNameAr = 1,
        EmployeeNameEn = 2,
        ArName = 1,
        EnName = 2,
        EmployeeName = 1,
        EmployeeNameEnglish = 2,
        ForEmployee = 1,
        ForEmployeeEn = 2
    }
}
