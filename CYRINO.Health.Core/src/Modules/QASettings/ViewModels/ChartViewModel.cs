/*
 * Holds chart test data in two parallel collections: Source (ChartItem objects, observable) and
 * Items (raw doubles, a plain list). The commands keep the two in step. AddCommand appends one
 * parsed value to both, RandomValuesCommand replaces both with a shuffled random set bounded by
 * MinValue and MaxValue, and ClearAll empties both. Parse and range failures are caught and shown
 * as a toast instead of propagating.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class ChartViewModel : AlbevanViewModel
    {
        private string _value;
        private string _minValue;
        private string _maxValue;

        public override void Start()
        {
            base.Start();
            // The bounds are strings because they are bound as text; RandomValuesCommand parses
            // them with Convert.ToInt32.
            MinValue = 1.ToString();
            MaxValue = 20.ToString();
        }

        public MvxObservableCollection<ChartItem> Source
        {
            get => _source;
            set => SetProperty(ref _source, value);
        }
        public List<double> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public ICommand AddCommand
        {
            get => new AlbevanCommand(() =>
            {
                try
                {
                    var value = Convert.ToDouble(Value);
                    Source.Add(new ChartItem() { Value = value });
                    Items.Add(value);
                    // Items is a plain List and does not report an in-place Add, so the change is
                    // raised by hand; Source notifies by itself.
                    RaisePropertyChanged(() => Items);
                    Value = string.Empty;
                }
                catch (Exception)
                {
                    Mvx.Resolve<IToastHelper>().ShowMessage("Unnable to add this value");
                }
            });
        }
        public ICommand RandomValuesCommand
        {
            get => new AlbevanCommand(() =>
            {
                try
                {
                    List<ChartItem> list = new List<ChartItem>();

                    Random rnd = new Random();
                    int minValue = Convert.ToInt32(MinValue);
                    int maxValue = Convert.ToInt32(MaxValue);

                    // The limit is redrawn on every pass from 1 to 99. The item count is therefore
                    // random: the loop stops the first time i reaches a freshly drawn limit. If
                    // minValue is 99 or more, no items are produced.
                    for (int i = minValue; i < rnd.Next(1, 100); i++)
                    {
                        // The inner Next gives a cap from minValue up to maxValue minus 1, and the
                        // outer Next picks from minValue up to the cap minus 1. When the bounds
                        // are equal, both calls return minValue. For example, with min 1 and max
                        // 20, a cap of 7, a pick of 4 and 0.37 round to 4.4. If max is below min,
                        // Next throws and the toast is shown.
                        var value = Math.Round(rnd.Next(minValue, rnd.Next(minValue, maxValue)) + rnd.NextDouble(), 1);
                        list.Add(new ChartItem { Value = value });
                    }
                    var shuffled = CollectionsExtensions.Shuffle(list).ToList();

                    // Both collections are replaced rather than mutated, so their setters raise
                    // the change notifications.
                    Source = new MvxObservableCollection<ChartItem>(shuffled);
                    Items = new List<double>(shuffled.Select(x => x.Value));
                }
                catch (Exception)
                {
                    Mvx.Resolve<IToastHelper>().ShowMessage("Unnable to set this value");
                }
            });
        }
        public ICommand ClearAll
        {
            get => new AlbevanCommand(() =>
            {
                // Cleared in place: Source notifies itself, and Items needs the manual raise that
                // follows.
                Source.Clear();
                Items.Clear();
                RaisePropertyChanged(() => Items);
            });
        }
        public string MinValue
        {
            get => _minValue;
            set => SetProperty(ref _minValue, value);
        }
        public string MaxValue
        {
            get => _maxValue;
            set => SetProperty(ref _maxValue, value);
        }


        private MvxObservableCollection<ChartItem> _source = new MvxObservableCollection<ChartItem>();
        private List<double> _items = new List<double>();
    }
}
