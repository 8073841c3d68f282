/*
 * A fragment handles a back press asynchronously and returns a boolean.
 */
using System.Threading.Tasks;

namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public interface IBaseHealthFragment
    {
        Task<bool> OnBackPressed();
    }
}
