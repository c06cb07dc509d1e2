/*
 * Records a replacement employee against an organization structure code and type, together with
 * the request code and request type it belongs to. It has no Table attribute, so the table name
 * comes from the context's conventions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities
{
    public class ReplacementOrganizationStructure
    {
        [Key]
        public int ReplacementOrganizationStructureCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public int OrganizationStructureTypeCode { get; set; }
        public int ReplacementEmployeeCode { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
