/*
 * Records a form submission's id, time, form id and fields, with attached programs and a
 * recommendation; two response types derive from it.
 */
using System;
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{    
    public class Submission
    {
        public int Id { get; set; }
        public DateTimeOffset Submitted { get; set; }
        public int FormId { get; set; }
        public IEnumerable<Field> Fields { get; set; }
        public IEnumerable<Program> Programs { get; set; }
        public Recommendation Recommendation { get; set; }
    }
}
