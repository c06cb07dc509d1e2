using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.Helpdesk
{
    /// <summary>
    /// A module of the application that a helpdesk request concerns.
    /// </summary>
    [Table("AppModules")]
    public class AppModule
    {
        [Key]
        public int AppModuleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
