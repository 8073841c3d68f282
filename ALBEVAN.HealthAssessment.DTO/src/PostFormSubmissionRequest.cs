/*
 * Being a list of Field itself, the request body is just the fields.
 */
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{
    public class PostFormSubmissionRequest : List<Field>
    {
    }
}
