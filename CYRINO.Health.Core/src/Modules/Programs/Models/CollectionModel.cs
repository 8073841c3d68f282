/*
 * Copies a database collection row into a mutable model. Each of its session groups becomes a
 * SessionGroupModel, so callers get a tree of plain model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class CollectionModel
    {
        public Guid CollectionId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public string Name { get; set; }

        public int? OrderBy { get; set; }

        public Guid ProgramId { get; set; }

        public List<SessionGroupModel> SessionGroups { get; set; } = new List<SessionGroupModel>();

        public CollectionModel(DBCollection collection)
        {
            // A null row leaves the defaults: empty Guids, a MinValue created date and the empty
            // SessionGroups list from the initializer.
            if (collection == null)
                return;

            CollectionId = collection.CollectionId;
            CreatedDate = collection.CreatedDate;
            ModifiedDate = collection.ModifiedDate;
            Name = collection.Name;
            OrderBy = collection.OrderBy;
            ProgramId = collection.ProgramId;

            // Replaces the initializer list, keeping the session groups in the row's order.
            SessionGroups = collection.SessionGroups.Select(sg => new SessionGroupModel(sg)).ToList();
        }
    }
}
