/*
 * Keeps the questionnaire form as a SQLite row with its questions as cascaded children, built from
 * a GetFormResponse.
 */
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.HealthAssessment.DTO;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBFormHA
    {
        public DBFormHA()
        {
        }

        public DBFormHA(GetFormResponse form)
        {
            Id = form.Id;
            Name = form.Name;
            // Keeps fields that have a category, plus the field labelled partyId even when it has
            // none. form.Fields must not be null, because nothing checks it here.
            Fields =
                form.Fields.Where(x => !string.IsNullOrEmpty(x.Category) || x.Label == "partyId")
                    .Select(x => new DBFormHAQuestion(x))
                    .ToList();
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBFormHAQuestion> Fields { get; set; }
    }
}
