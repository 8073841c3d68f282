/*
 * Records one viewing of a video by a party: an auto-increment Id assigned on insert, the seen
 * time, and an optional rating and comment.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;

namespace CYRINO.Health.Core.Modules.Video.Services.Entity.DB
{
    public class DBVideoHistory
    {
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[ForeignKey(typeof(DBVideo))]
		public string VideoId { get; set; }

		[Obsolete]
		public int MemberId { get; set; }
		public int PartyId { get; set; }
        
		/// <summary>
		/// Filled from VideoId when the row is read with children.
		/// </summary>
		[ManyToOne(nameof(VideoId), CascadeOperations = CascadeOperation.CascadeRead)]
		public DBVideo Video { get; set; }

		public DateTime SeenTime { get; set; }
		public int VideoRating { get; set; }
		public string Comment { get; set; }
    }
}
