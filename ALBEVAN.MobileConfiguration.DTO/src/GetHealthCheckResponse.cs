/*
 * Holds the result of one named health check, classed as Core or Dependency, with its status, any
 * exception and the measured latency. Each named constructor stores either a synchronous Action or
 * a Task as the check, leaving the other null. Name, type and the check are fixed at construction,
 * while Status, Exception and Latency can be set afterwards.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace ALBEVAN.MobileConfiguration.DTO
{
    public class GetHealthCheckResponse
    {
        public GetHealthCheckResponse() { }

        public GetHealthCheckResponse(string name, HealthCheckType type, Action action)
        {
            this.Name = name;
            this.Type = type;
            this.HealthCheckAction = action;
            // Status starts as Fail, so the check reads as failed until something sets it to Ok.
            this.Status = HealthCheckStatus.Fail;
        }

        public GetHealthCheckResponse(string name, HealthCheckType type, Task action)
        {
            this.Name = name;
            this.Type = type;
            this.HealthCheckAsyncAction = action;
            this.Status = HealthCheckStatus.Fail;
        }

        public string Name { get; private set; }
        public HealthCheckStatus Status { get; set; }
        public HealthCheckType Type { get; private set; }
        public Exception Exception { get; set; }
        public TimeSpan Latency { get; set; }

        /// <summary>
        /// Kept out of Newtonsoft.Json output, so serialized responses carry no delegate or task.
        /// </summary>
        [JsonIgnore]
        public Action HealthCheckAction { get; private set; }

        [JsonIgnore]
        public Task HealthCheckAsyncAction { get; private set; }
    }

    public enum HealthCheckStatus
    {
        /// <summary>
        /// Fail is 0, so a default status, as from the parameterless constructor, also reads as
        /// Fail.
        /// </summary>
        Fail = 0,
        Ok = 1
    }

    public enum HealthCheckType
    {
        Core = 0,
        Dependency = 1
    }
}
