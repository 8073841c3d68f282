/*
 * Declares creation and modification timestamps, and a content contract that extends them with
 * kind, category, name, URI and inactive date.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public interface IAuditInfo
    {
        DateTime CreatedDate { get; set; }

        /// <summary>
        /// Nullable, so a record that was never modified can leave it empty.
        /// </summary>
        DateTime? ModifiedDate { get; set; }
    }

    public interface IContent : IAuditInfo
    {
        ContentType ContentType { get; set; }

        string ContentCategory { get; set; }

        string ContentName { get; set; }

        string ContentUri { get; set; }

        DateTime? InactiveDate { get; set; }
    }
}
