namespace Models.Workflow
{
    /// <summary>
    /// One course of a training course request.
    /// </summary>
    public class WfTrainingCourseRequestOutPutDto
    {
        public int MasterRequestCode { get; set; }
        public int CourseCode { get; set; }
    }
}
