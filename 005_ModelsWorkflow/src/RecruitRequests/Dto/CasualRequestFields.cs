/*
 * Holds casual request values as strings for template text, so dates and the attendee count must
 * be formatted before they are set; signatory and receiver names come in English and Arabic.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class CasualRequestFields
    {
        public string EventDateFrom { get; set; }
        public string EventDateTo { get; set; }
        public string EventLocation { get; set; }
        public string AttendeesCount { get; set; }
        public string Comment { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string SignatureLink { get; set; }
    }
}
