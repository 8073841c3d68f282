/*
 * Describes one health check: its name, whether it is core or a dependency, its outcome, any
 * exception and the measured latency. A check is built around either a synchronous Action or a
 * Task; both are marked JsonIgnore, so only the result fields serialize. Status stays Fail until a
 * caller sets it to Ok.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ALBEVAN.HealthAssessment.DTO
{
    public class GetHealthCheckResponse
    {
        public GetHealthCheckResponse(){}

        public GetHealthCheckResponse(string name, HealthCheckType type, Action action)
        {
            Name = name;
            Type = type;
            HealthCheckAction = action;
            // Starts failed; the parameterless constructor also leaves Fail, the enum zero value.
            Status = HealthCheckStatus.Fail;
        }

        public GetHealthCheckResponse(string name, HealthCheckType type, Task action)
        {
            Name = name;
            Type = type;
            HealthCheckAsyncAction = action;
            Status = HealthCheckStatus.Fail;
        }

        public string Name { get; private set; }
        public HealthCheckStatus Status { get; set; }
        public HealthCheckType Type { get; private set; }
        public Exception Exception { get; set; }
        public TimeSpan Latency { get; set; }
        [JsonIgnore]
        public Action HealthCheckAction { get; private set; }
        [JsonIgnore]
        public Task HealthCheckAsyncAction { get; private set; }
    }

    public enum HealthCheckType
    {
        Core,
        Dependency
    }

    public enum HealthCheckStatus
    {
        Fail,
        Ok
    }
}
