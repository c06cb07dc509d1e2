/*
 * Optional filters for employee tracks: a request type id and a track id.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class SearchEmpTrackDto
    {
        public int? SrchRequestTypeId { get; set; }
        public int? SrchTrackId { get; set; }
    }
}
