/*
 * Holds only strings for a new-hire request, even EmployeeCode, which is a nullable int on
 * NewHireRequestDto. Values are therefore converted to text before they are stored here.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestFields
    {
        public string EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string SignatureLink { get; set; }
    }
}
