/*
 * Wraps a single ChartViewModel and exposes its commands as plain methods, plus sum, max and count
 * queries over its Source. Source here is a one-element list holding that same chart model.
 * MinValue and MaxValue read from and write through to the wrapped model.
 */
using CYRINO.Health.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class IOSChartViewModel : AlbevanViewModel
    {
        private string _minValue;
        private string _maxValue;

        public ChartViewModel ChartModel { get; set; }
        public List<ChartViewModel> Source { get; set; }


        public IOSChartViewModel() : base()
        {
            ChartModel = new ChartViewModel();
            Source = new List<ChartViewModel>();
            // This runs before Start has set the bounds, so both are null and Convert.ToInt32
            // gives 0 for each. Every Next(0, 0) call returns 0, so the first data set holds
            // values from 0.0 to 1.0.
            ChartModel.RandomValuesCommand.Execute(null);
            Source.Add(ChartModel);
        }

        public override void Start()
        {
            base.Start();
            ChartModel.Start();
        }

        public void Random()
        {
            ChartModel.RandomValuesCommand.Execute(null);
        }

        public void Clear()
        {
            ChartModel.ClearAll.Execute(null);
        }

        public void Add()
        {
            ChartModel.AddCommand.Execute(null);
        }

        public double Sum()
        {
            return ChartModel.Source.Sum(x => x.Value);
        }

        /// <summary>
        /// Enumerable.Max throws on an empty sequence, hence this guard. Sum needs no guard because
        /// it returns 0 when the sequence is empty.
        /// </summary>
        public double Max()
        {
            if (ChartModel.Source == null || ChartModel.Source.Count == 0)
            {
                return 0;
            }

            return ChartModel.Source.Max(x => x.Value);
        }

        public int Count()
        {
            return ChartModel.Source.Count();
        }

        /// <summary>
        /// The value lives in the wrapped model. The local SetProperty is what raises the change on
        /// this view model.
        /// </summary>
        public string MinValue
        {
            get => ChartModel.MinValue;
            set
            {
                ChartModel.MinValue = value;
                SetProperty(ref _minValue, value);
            }
        }

        public string MaxValue
        {
            get => ChartModel.MaxValue;
            set
            {
                ChartModel.MaxValue = value;
                SetProperty(ref _maxValue, value);
            }
        }
    }
}
