/*
 * Describes a form with its creation, update and last-submission times, the last submission's id
 * and its fields; GetFormResponse derives from it unchanged.
 */
using System;
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{    
    public class Form
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTimeOffset Created { get; set; }
        public DateTimeOffset Updated { get; set; }
        public DateTimeOffset LastSubmissionTime { get; set; }
        public int LastSubmissionId { get; set; }
        public IEnumerable<Field> Fields { get; set; }
    }
    public class GetFormResponse : Form { }
}
