/*
 * Attribute with no behaviour of its own that only holds two settable flags.
 */
using System;
namespace CYRINO.Health.Core.Attributes
{
    public sealed class PreserveAttribute : Attribute
    {
        public PreserveAttribute()
        {
        }

        public bool AllMembers { get; set; }

        public bool Conditional { get; set; }
    }
}
