/*
 * Writes an Activity to a caller-supplied stream, in an implementation-defined format.
 */
using System.IO;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil
{
    public interface IActivitySerializer
    {
        void Serialize(Activity activity, Stream s);
    }
}
