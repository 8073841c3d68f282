// Stands in for MvvmCross.Platform.Core.IMvxDataConsumer: something that shows a data context.
namespace MvvmCross.Platform.Core
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
