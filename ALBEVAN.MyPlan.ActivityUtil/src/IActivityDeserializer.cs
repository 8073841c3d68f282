/*
 * Reads an Activity from a stream, in a format each implementation defines.
 */
using System.IO;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil
{
    public interface IActivityDeserializer
    {
        Activity Deserialize(Stream stream);
    }
}
