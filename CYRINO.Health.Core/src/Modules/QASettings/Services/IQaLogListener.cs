/*
 * Callback contract that receives a new QA log item.
 */
namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public interface IQaLogListener
    {
        void OnNewLog(QaLogItem logItem);
    }
}
