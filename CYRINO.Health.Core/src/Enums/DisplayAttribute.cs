/*
 * Attribute holding a display name and an external id; an empty externalId is stored as
 * "field_empty".
 */
using System;

namespace CYRINO.Health.Core.Enums
{
	public class DisplayAttribute : Attribute
	{
		public DisplayAttribute(string name, string externalId = "")
		{
			Name = name;
			ExternalId = externalId != "" ? externalId : "field_empty";
		}

		public string Name { get; set; }
		public string ExternalId { get; set; }
	}
}
