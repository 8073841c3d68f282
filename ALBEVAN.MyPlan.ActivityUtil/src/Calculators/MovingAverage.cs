using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Calculators
{
    /// <summary>
    /// Simple moving average of the last period values pushed. Until the window is full it averages
    /// the values pushed so far.
    /// </summary>
    internal class MovingAverage
    {
        private readonly int _period;
        private readonly Queue<double> _window = new Queue<double>();
        private double _sum;

        public MovingAverage(int period)
        {
            _period = period;
        }

        public double Current => _window.Count == 0 ? 0 : _sum / _window.Count;

        public void Push(double value)
        {
            _window.Enqueue(value);
            _sum += value;
            if (_window.Count > _period)
            {
                _sum -= _window.Dequeue();
            }
        }
    }
}
