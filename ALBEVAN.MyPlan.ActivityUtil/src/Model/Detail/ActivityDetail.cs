/*
 * Base for details computed from one channel's events. The constructor records the activity and
 * channel key, then captures the channel's events as a deferred query, cached in a Lazy list that
 * keeps one event per Offset. Subclasses implement CalculateFields and read events through
 * GetDistinctEventsList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public abstract class ActivityDetail<TEvent> : IActivityDetail where TEvent : Activity.Channel.Event
    {
        private IEnumerable<TEvent> _events;
        private Lazy<IList<TEvent>> _distinctEventsLazyList;

        public abstract void CalculateFields(Activity activity);

        public string Type { get; }

        /// <summary>
        /// For offsets 0, 1, 1, 2 this keeps three events, the first one seen at offset 1.
        /// </summary>
        protected IEnumerable<TEvent> DistinctEvents => _events.GroupBy(e => e.Offset).Select(g => g.First());

        protected Activity Activity { get; }

        protected ActivityDetail(Activity activity, string channelType)
        {
            Activity = activity;
            Type = channelType;

            RefreshChannels();
        }

        public IList<TEvent> GetDistinctEventsList()
        {
            // An empty cache triggers one re-read, so a detail created before its channel was
            // added still sees that channel's events. A non-empty list is never refreshed.
            if (!_distinctEventsLazyList.Value.Any())
            {
                RefreshChannels();
            }

            return _distinctEventsLazyList.Value;
        }

        protected void RefreshChannels()
        {
            _events = Activity.Channels.ContainsKey(Type)
                           ? Activity.Channels[Type].Events.OfType<TEvent>()
                           : Enumerable.Empty<TEvent>();
            _distinctEventsLazyList = new Lazy<IList<TEvent>>(() => DistinctEvents.ToList());
        }
    }
}
