/*
 * Defines a flat directory entry for a program and a nested menu tree that goes program, then
 * session groups, then sessions, then session content. Each tree level's constructor creates an
 * empty child list, so a freshly built node can be filled by adding to its collections without
 * null checks. The lower levels use a non-nullable OrderBy, so an unset position reads as zero.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto.Admin
{
    /// <summary>
    /// Directory row; its start, end and inactive dates are nullable, so a program that lacks any
    /// of them carries null there.
    /// </summary>
    public class ProgramDirectoryResponse
    {
        public Guid ProgramId { get; set; }
        public string Name { get; set; }
        public ProgramTypes ProgramType { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public DateTimeOffset? InactiveDate { get; set; }
        public ProgramStates Status { get; set; }
    }

    public class ProgramMenuResponse
    {
        public ProgramMenuResponse()
        {
            this.SessionGroups = new List<SessionGroupMenu>();
        }
        public Guid ProgramId { get; set; }
        public string Name { get; set; }
        public ProgramStates Status { get; set; }

        public ICollection<SessionGroupMenu> SessionGroups { get; set; }
    }

    public class SessionGroupMenu
    {
        public SessionGroupMenu()
        {
            this.Sessions = new List<SessionMenu>();
        }
        public Guid SessionGroupId { get; set; }
        public string Name {get;set;}
        /// <summary>
        /// Zero when unset, which sorts the same as an item given position zero.
        /// </summary>
        public int OrderBy { get; set; }
        public ICollection<SessionMenu> Sessions {get;set;}
    }

    public class SessionMenu
    {
        public SessionMenu()
        {
            SessionContent = new List<SessionContentMenu>();
        }
        public Guid SessionId { get; set; }
        public string Name {get;set;}
        public int OrderBy {get;set;}
	    public ICollection<SessionContentMenu> SessionContent { get; set; }

    }

    public class SessionContentMenu
    {
        public Guid SessionContentId { get; set; }
        public string ContentName { get; set; }
        public int OrderBy { get; set; }
    }
}
