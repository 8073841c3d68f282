/*
 * Stores one form field as a SQLite row, linked either to an assessment result by SubmissionId or
 * to a form by ParentIdForm. The field value is kept as JSON text and is parsed again on every
 * read of Answers.
 */
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.HealthAssessment.DTO.Enums;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;
using ALBEVAN.HealthAssessment.DTO;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBFormHAQuestion
    {
        public DBFormHAQuestion()
        {
        }

        public DBFormHAQuestion(Field question)
        {
            ServerId = question.Id;
            Category = question.Category;
            Label = question.Label;
            Type = question.Type;
            // Serializing lets a value of any shape fit in one text column; a null Value is stored
            // as the text null.
            AnswersString = JsonConvert.SerializeObject(question.Value);
            // Only the first comment's text is kept. question.Comments must not be null.
            Comments = question.Comments.FirstOrDefault()?.Text;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ForeignKey(typeof(DBHealthAssessmentResult))]
        public int SubmissionId { get; set; }

        [ForeignKey(typeof(DBFormHA))]
        public int ParentIdForm { get; set; }
        /// <summary>
        /// The field's id on the server, kept separate from the local auto-increment Id.
        /// </summary>
        public int ServerId { get; set; }
        public string Category { get; set; }
        public string Label { get; set; }
        public FieldType Type { get; set; }

        /// <summary>
        /// Not mapped to a column. Each access parses AnswersString again, so callers that read it
        /// repeatedly should keep the result. The stored JSON must be an object or null, or parsing
        /// throws.
        /// </summary>
        [Ignore]
        public IDictionary<string, object> Answers => JsonConvert.DeserializeObject<IDictionary<string, object>>(AnswersString);

        public string AnswersString { get; set; }
        public string Comments { get; set; }
    }
}
