/*
 * Restricts compact list serialization to properties declared exactly as
 * List<Activity.Channel.Event>, because the base check requires a List<> and IList<T> is
 * invariant.
 */
using System.Collections.Generic;
using System.Reflection;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil.JSON
{
    public class ChannelCompactingConverter : CompactListConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return base.CanConvert(objectType) && typeof(IList<Activity.Channel.Event>).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }
    }
}
